using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using ElleLin.Models;
using Trimble.Ssi.Interfaces.Gnss.Satellites;
using Xamarin.Forms;

namespace ElleLin.Services
{
    /// <summary>
    /// Follows the current instrument's satellites. Satellites is updated in place on the main
    /// thread: the same object for the same type and PRN, new ones added, gone ones removed; it is
    /// emptied when the instrument disconnects or goes.
    /// </summary>
    public class SatelliteManager : INotifyPropertyChanged
    {
        private Instrument instrument;

        public event PropertyChangedEventHandler PropertyChanged;

        public ObservableCollection<SatelliteStatus> Satellites { get; } = new ObservableCollection<SatelliteStatus>();

        public SatelliteManager()
        {
            AppState.CurrentInstrumentChanged += OnCurrentInstrumentChanged;
        }

        public int SatelliteCountSeen => Satellites.Count;

        public int SatelliteCountUsed => Satellites.Count(s => s.IsUsed);

        private void OnCurrentInstrumentChanged(object sender, EventArgs e)
        {
            // AppState.Init makes a new manager at each app start; an old one lets go.
            if (AppState.SatelliteManager != null && AppState.SatelliteManager != this)
            {
                AppState.CurrentInstrumentChanged -= OnCurrentInstrumentChanged;
                Follow(null);
                return;
            }
            Follow(AppState.CurrentInstrument);
        }

        private void Follow(Instrument next)
        {
            if (instrument != null)
            {
                instrument.SatellitesChanged -= OnSatellitesChanged;
                instrument.PropertyChanged -= OnInstrumentPropertyChanged;
            }
            instrument = next;
            if (instrument != null)
            {
                instrument.SatellitesChanged += OnSatellitesChanged;
                instrument.PropertyChanged += OnInstrumentPropertyChanged;
            }
            Refresh();
        }

        private void OnSatellitesChanged(object sender, EventArgs e)
        {
            Refresh();
        }

        private void OnInstrumentPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Instrument.ConnectionState))
            {
                Refresh();
            }
        }

        /// <summary>
        /// Takes the instrument's satellites (none unless it is connected) on the main thread.
        /// </summary>
        private void Refresh()
        {
            var current = instrument;
            IReadOnlyList<ISatellite> satellites = current != null && current.IsConnected
                ? current.Satellites
                : new ISatellite[0];
            if (satellites.Count == 0 && Satellites.Count == 0)
            {
                return;
            }
            Device.BeginInvokeOnMainThread(() => Apply(current == instrument ? satellites : new ISatellite[0]));
        }

        private void Apply(IReadOnlyList<ISatellite> satellites)
        {
            bool changed = false;
            // gone
            for (int i = Satellites.Count - 1; i >= 0; i--)
            {
                var status = Satellites[i];
                if (!satellites.Any(s => s.Type == status.Type && s.Prn == status.PRN))
                {
                    Satellites.RemoveAt(i);
                    changed = true;
                }
            }
            // changed and new
            foreach (var satellite in satellites)
            {
                var status = Satellites.FirstOrDefault(s => s.Type == satellite.Type && s.PRN == satellite.Prn);
                if (status == null)
                {
                    Satellites.Add(new SatelliteStatus(satellite));
                    changed = true;
                }
                else
                {
                    var before = (status.Azimuth, status.Elevation, status.SNR1, status.SNR2, status.SNR5, status.Flags);
                    status.Update(satellite);
                    changed |= before != (status.Azimuth, status.Elevation, status.SNR1, status.SNR2, status.SNR5, status.Flags);
                }
            }
            if (!changed)
            {
                return;
            }
            // SatelliteCountSeen is raised on every change of the satellites, not only of their number:
            // the Skyplot's groups and cards follow it.
            OnPropertyChanged(nameof(SatelliteCountUsed));
            OnPropertyChanged(nameof(SatelliteCountSeen));
        }

        private void OnPropertyChanged([CallerMemberName] string name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
