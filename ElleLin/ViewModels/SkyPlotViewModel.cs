/*
 * Feeds the satellite screen: a bar chart of signal strength per satellite, and a list of
 * satellites grouped by type. Both read AppState.SatelliteManager.Satellites. The chart binds to
 * that collection directly and a timer redraws it every second. The groups are rebuilt on the main
 * thread whenever the manager reports a new SatelliteCountSeen, reusing existing group and entry
 * objects and copying fields into them. DisposeUpdateTimer is the only place this class stops the
 * timer.
 */
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using Trimble.Ssi.Interfaces.Gnss.Satellites;
using ElleLin.Models;
using ElleLin.Services;
using Xamarin.Forms;
using Color = Xamarin.Forms.Color;

namespace ElleLin.ViewModels
{
    class SkyPlotViewModel : BaseViewModel
    {
        /// <summary>
        /// Timer due time and period in milliseconds: the first redraw comes one second after
        /// construction, then one every second.
        /// </summary>
        const int PLOT_UPDATE_INTERVAL = 1000;

        private Timer plotUpdateTimer;

        public ObservableCollection<SatelliteGroup> SatelliteGroups { get; } =
            new ObservableCollection<SatelliteGroup>();

        // Constructor
        public SkyPlotViewModel()
        {
            Title = StringExtensions.Translate("measurement_header");
            
            // Runs before UpdateGroups, which touches PlotModel.Series.
            InitPlotModel();

            
            AppState.SatelliteManager.PropertyChanged += SatelliteManagerOnPropertyChanged;
            UpdateGroups();
        }

        /// <summary>
        /// One expandable list section. It holds separate SatelliteStatus objects for the
        /// satellites of one type, with that type's color.
        /// </summary>
        public class SatelliteGroup : ObservableCollection<SatelliteStatus>
        {
            public SatelliteType Type { get; set; }

            private bool isExpanded;

            public bool IsExpanded
            {
                get => isExpanded;
                set
                {
                    isExpanded = value;
                    // ObservableCollection's protected OnPropertyChanged is used here, and it
                    // fires even when the value has not changed.
                    OnPropertyChanged(new PropertyChangedEventArgs(nameof(IsExpanded)));
                }
            }

            public Color Color { get; set; }


            /// <summary>
            /// Each read builds a new Command; running it toggles the section open or closed.
            /// </summary>
            public ICommand ClickItemCommand =>
                new Command(() =>
                {
                    IsExpanded = !IsExpanded;
                });
        }

        private void InitPlotModel()
        {
            try
            {
                PlotModel = new PlotModel();
                // One category row per satellite, labelled from each item's PRNLabel.
                var satelliteAxis = new CategoryAxis
                {
                    Position = AxisPosition.Left,
                    LabelField = "PRNLabel",
                    ItemsSource = Satellites
                };
                PlotModel.Axes.Add(satelliteAxis);

                // SNR scale fixed from 0 to 100 with a tick every 20, placed along the top.
                var snrAxis = new LinearAxis
                {
                    Position = AxisPosition.Top,
                    Minimum = 0.0f,
                    MajorStep = 20.0f,
                    Maximum = 100.0f,
                };
                PlotModel.Axes.Add(snrAxis);
            }
            catch (Exception ex)
            {
                LOG.e(ex.Message, ex);
            }

            // Shared by the timer ticks: a tick that comes while a redraw is still queued or
            // running is skipped, so redraws do not pile up on the main thread.
            bool updating = false;
            plotUpdateTimer = new Timer(_ =>
            {
                if (updating) return;
                updating = true;

                Device.BeginInvokeOnMainThread(() =>
                {
                    try
                    {
                        // The series is created on demand, and created again after UpdateGroups
                        // clears it when no satellites are left.
                        if (PlotModel.Series.Count == 0)
                        {
                            var series = new BarSeries()
                            {
                                ValueField = "ClampedSNR1",
                                ColorField = "BarColor",
                                ItemsSource = Satellites
                            };
                            PlotModel.Series.Add(series);
                        }

                        // While the app is not active the tick still runs but nothing is redrawn.
                        if (App.IsAppActive())
                            PlotModel.InvalidatePlot(true);
                    }
                    catch (ObjectDisposedException e)
                    {
                        LOG.e(e.Message, e);
                    }
                    catch (Exception e)
                    {
                        LOG.e(e.Message, e);
                    }
                    finally
                    {
                        // Reset in finally, so a failed redraw does not block later ticks.
                        updating = false;
                    }
                });
            }, null, PLOT_UPDATE_INTERVAL, PLOT_UPDATE_INTERVAL);
        }

        public void DisposeUpdateTimer()
        {
            plotUpdateTimer?.Dispose();
        }

        private void SatelliteManagerOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change of SatelliteCountSeen regroups; other property changes are ignored.
            if (e.PropertyName == nameof(SatelliteManager.SatelliteCountSeen))
            {
                UpdateGroups();
            }
        }

        public PlotModel PlotModel { get; private set; }
        private void UpdateGroups()
        {
            // The event can arrive on another thread, so the call re-posts itself to the main
            // thread before it changes any bound collection.
            if (Device.IsInvokeRequired)
            {
                Device.BeginInvokeOnMainThread(UpdateGroups);
                return;
            }

            try
            {
                if (Satellites.Count == 0)
                {
                    SatelliteGroups.Clear();
                    PlotModel.Series.Clear();
                    return;
                }


                // Takes a snapshot of Satellites and sorts the groups by ascending SatelliteType.
                var groups = Satellites.ToList().GroupBy(x => x.Type).OrderBy(x => x.Key).ToList();

                // Drops the sections whose type no longer has any satellites.
                foreach (var gone in SatelliteGroups.Where(g => groups.All(l => l.Key != g.Type)).ToList())
                    SatelliteGroups.Remove(gone);

                foreach (var group in groups)
                {
                    if (SatelliteGroups.All(x => x.Type != group.Key))
                    {
                        // The insert index is the number of sections with a lower type, which
                        // keeps the sections sorted. Example: with types A < B < C and sections A
                        // and C present, a new B goes in at index 1.
                        int index = SatelliteGroups.Count(x => x.Type < group.Key);

                        // A new group starts empty and is filled below like the existing ones.
                        var newGroup = new SatelliteGroup()
                        {
                            Type = group.Key,
                            IsExpanded = false,
                            Color = SatelliteStatus.ColorFromType(group.Key),
                        };
                        SatelliteGroups.Insert(index,newGroup);
                    }
                    {
                        // Entries are overwritten position by position, so bound rows keep their
                        // objects; a new entry is appended only when the group has grown.
                        var satGrp = SatelliteGroups.Single(x => x.Type == group.Key);
                        int satIndex = 0;
                        // update / insert
                        foreach (var satellite in group)
                        {
                            if (satIndex >= satGrp.Count)
                            {
                                satGrp.Add(new SatelliteStatus());
                            }

                            var dst = satGrp[satIndex];

                            dst.Type = satellite.Type;
                            dst.BarColor = satellite.BarColor;
                            dst.Azimuth = satellite.Azimuth;
                            dst.Elevation = satellite.Elevation;
                            dst.Flags = satellite.Flags;
                            dst.PRN = satellite.PRN;
                            dst.SNR1 = satellite.SNR1;
                            dst.SNR2 = satellite.SNR2;
                            dst.SNR5 = satellite.SNR5;
                            dst.CalculatedPosition = satellite.CalculatedPosition;

                            satIndex++;
                        }

                        // remove some items
                        while (satIndex < satGrp.Count)
                        {
                            // Entries beyond this type's satellite count are dropped. Example:
                            // with 5 entries and 3 satellites, indexes 3 and 4 go.
                            satGrp.RemoveAt(satIndex);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LOG.e("UpdateGroups", e);
            }
        }

        /// <summary>
        /// The manager's live collection, not a copy; the chart's axis and series bind to it.
        /// </summary>
        public ObservableCollection<SatelliteStatus> Satellites => AppState.SatelliteManager.Satellites;
    }
}
