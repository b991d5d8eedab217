/*
 * Bindable view of one receiver: its name, Bluetooth address, last connection time, connection
 * state and battery display, each raising PropertyChanged so that bound lists refresh. Equality
 * and hashing use only the address and ignore letter case, so the same receiver found twice counts
 * as one item. Moving to Connected stamps the time and saves the recent list through AppState.
 * UpdateBatteryInfo copies battery data from AppState's current instrument only when this info is
 * the current one.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Trimble.Ssi.Connection;

namespace ElleLin.Models
{
    /// <summary>
    /// A receiver as the lists show it; two infos with the same Bluetooth address are equal.
    /// </summary>
    public class InstrumentInfo : INotifyPropertyChanged
    {
        private ConnectionState connectionState = ConnectionState.Disconnected;
        private bool supportsDataLogging;
        private int batteryState;
        private bool isBatteryCharging;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Name { get; set; }

        /// <summary>
        /// The receiver's Bluetooth address.
        /// </summary>
        public string ConnectionData { get; set; }

        public DateTime LastConnectedDateTime { get; set; }

        /// <summary>
        /// A default time (never connected) shows as empty text; any other time shows as local time
        /// in the culture's short date-and-time pattern 'g'.
        /// </summary>
        public string LastConnectedDateLocal =>
            LastConnectedDateTime == default ? string.Empty : LastConnectedDateTime.ToLocalTime().ToString("g");

        public ConnectionState ConnectionState
        {
            get => connectionState;
            set
            {
                connectionState = value;
                // Only Connected stamps the time. The stamp is local here, and
                // SaveRecentInstruments converts it to UTC. The save is called directly because
                // changing a property of an item does not raise the collection's CollectionChanged
                // handler.
                if (value == ConnectionState.Connected)
                {
                    LastConnectedDateTime = DateTime.Now;
                    AppState.SaveRecentInstruments();
                    OnPropertyChanged(nameof(LastConnectedDateLocal));
                }

                // All three notifications are raised on every set, even when the state is
                // unchanged.
                OnPropertyChanged();
                OnPropertyChanged(nameof(IsInstrumentConnected));
                OnPropertyChanged(nameof(LocalizedConnectionState));
            }
        }

        public bool IsInstrumentConnected => ConnectionState == ConnectionState.Connected;

        /// <summary>
        /// Raised on every set: the receiver screen opens the survey page on it after a connect.
        /// </summary>
        public bool SupportsDataLogging
        {
            get => supportsDataLogging;
            set
            {
                supportsDataLogging = value;
                OnPropertyChanged();
            }
        }

        public string LocalizedConnectionState
        {
            get
            {
                switch (ConnectionState)
                {
                    case ConnectionState.Connected: return "connected".Translate();
                    case ConnectionState.Connecting: return "progress_connecting".Translate();
                    case ConnectionState.Disconnecting: return "progress_disconnecting".Translate();
                    case ConnectionState.ConnectionLost: return "bt_disconnected_title".Translate();
                    case ConnectionState.Disconnected: return "notconnected".Translate();
                    // States not listed above show the enum name, untranslated.
                    default: return ConnectionState.ToString();
                }
            }
        }

        /// <summary>
        /// 0 shows the battery alert icon, 1 to 5 the bars.
        /// </summary>
        public int BatteryState
        {
            get => batteryState;
            private set
            {
                batteryState = value;
                OnPropertyChanged();
            }
        }

        public bool IsBatteryCharging
        {
            get => isBatteryCharging;
            private set
            {
                isBatteryCharging = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Takes the battery of the current instrument: below 10 % the alert, else one bar per
        /// started 20 %.
        /// </summary>
        public void UpdateBatteryInfo()
        {
            var instrument = AppState.CurrentInstrument;
            // Equals compares addresses, so any info with the current receiver's address passes,
            // not only the very same object.
            if (instrument == null || !Equals(AppState.CurrentInstrumentInfo))
            {
                return;
            }

            var level = instrument.BatteryLevel;
            // For example, 9 % gives 0 (the alert); 10 gives 29/20 = 1 bar; 21 gives 40/20 = 2;
            // 100 gives 119/20 = 5. Min caps anything above 100 at 5.
            BatteryState = level < 10 ? 0 : Math.Min(5, (level + 19) / 20);
            IsBatteryCharging = instrument.BatteryChargingState;
        }

        public override bool Equals(object obj)
        {
            return obj is InstrumentInfo other &&
                   string.Equals(ConnectionData, other.ConnectionData, StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            // Hashing the upper-invariant form puts addresses that differ only in letter case on
            // one hash, as Equals requires; a null address hashes like an empty one.
            return (ConnectionData ?? string.Empty).ToUpperInvariant().GetHashCode();
        }

        private void OnPropertyChanged([CallerMemberName] string name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
