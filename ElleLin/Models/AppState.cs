/*
 * Keeps the app-wide state in static members: the selected instrument and its list entry, each
 * with a change event, the recently used receivers, and one instance of each manager. Init must
 * run before anything reads them. It loads the recent list from the settings store, and from then
 * on every Add, Remove or Clear on that list is written back through SaveRecentInstruments.
 * Setting CurrentInstrument also copies its data-logging flag onto the current info.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using ElleLin.Services;

namespace ElleLin.Models
{
    /// <summary>
    /// State shared by the screens: the current instrument and its info, the recent receivers
    /// (kept through the settings store) and the managers.
    /// </summary>
    public static class AppState
    {
        private const string RecentInstrumentsKey = "RecentInstruments";
        private static Instrument currentInstrument;
        private static InstrumentInfo currentInstrumentInfo;

        public static event EventHandler CurrentInstrumentChanged;
        public static event EventHandler CurrentInstrumentInfoChanged;

        public static Instrument CurrentInstrument
        {
            get => currentInstrument;
            set
            {
                currentInstrument = value;
                // The flag is copied only when both are set; an info assigned later keeps its own
                // flag until the instrument is set again.
                if (value != null && currentInstrumentInfo != null)
                {
                    currentInstrumentInfo.SupportsDataLogging = value.SupportsDataLogging;
                }

                // The sender is null because the class is static, and handlers run on whichever
                // thread made the set.
                CurrentInstrumentChanged?.Invoke(null, EventArgs.Empty);
            }
        }

        public static InstrumentInfo CurrentInstrumentInfo
        {
            get => currentInstrumentInfo;
            set
            {
                currentInstrumentInfo = value;
                CurrentInstrumentInfoChanged?.Invoke(null, EventArgs.Empty);
            }
        }

        public static ObservableCollection<InstrumentInfo> RecentInstruments { get; private set; } = new ObservableCollection<InstrumentInfo>();

        public static PermissionsManager PermissionsManager { get; private set; }
        public static SupportManager SupportManager { get; private set; }
        public static SurveyManager SurveyManager { get; private set; }
        public static SatelliteManager SatelliteManager { get; private set; }

        /// <summary>
        /// Called at each start of the app: no instrument yet, the recent receivers from the store
        /// and new managers.
        /// </summary>
        public static void Init()
        {
            currentInstrument = null;
            currentInstrumentInfo = null;
            // The handler is detached while the list is refilled, so Clear and each Add do not
            // rewrite the store with a half-loaded list. Detaching first also keeps a repeated
            // Init from attaching the handler twice.
            RecentInstruments.CollectionChanged -= SaveRecentInstruments;
            RecentInstruments.Clear();
            // Each stored line holds a name, an address and UTC ticks separated by ';'. For
            // example, 'A;B;0' gives Name A, ConnectionData B and tick 0 in UTC. A line with fewer
            // than three fields makes the indexing throw.
            foreach (var line in Settings.Instance.Load(RecentInstrumentsKey).Split('\n', StringSplitOptions.RemoveEmptyEntries))
            {
                var parts = line.Split(';');
                RecentInstruments.Add(new InstrumentInfo
                {
                    Name = parts[0],
                    ConnectionData = parts[1],
                    LastConnectedDateTime = new DateTime(long.Parse(parts[2]), DateTimeKind.Utc)
                });
            }

            RecentInstruments.CollectionChanged += SaveRecentInstruments;
            PermissionsManager = new PermissionsManager();
            SupportManager = new SupportManager();
            SurveyManager = new SurveyManager();
            SatelliteManager = new SatelliteManager();
        }

        public static void SaveRecentInstruments(object sender = null, EventArgs e = null)
        {
            // Rewrites the whole list on each call. ToUniversalTime turns the local time stamped
            // on connect into the UTC ticks that Init reads back as DateTimeKind.Utc.
            Settings.Instance.Save(RecentInstrumentsKey, string.Join("\n",
                RecentInstruments.ToList().Select(x => x.Name + ";" + x.ConnectionData + ";" + x.LastConnectedDateTime.ToUniversalTime().Ticks)));
        }
    }
}
