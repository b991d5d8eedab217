/*
 * Binds the survey page to the shared SurveyManager and SatelliteManager. State, logging time and
 * satellite counts are read live from AppState. Property changes are raised when the survey state
 * event fires, when the satellites change, and once a second while measuring. Resume and stop go
 * to the manager and then refresh every property derived from the state.
 */
namespace ElleLin.ViewModels
{
    using System;
    using System.ComponentModel;
    using System.Threading.Tasks;
    using ElleLin.Models;
    using ElleLin.Services;
    using Xamarin.Forms;

    /// <summary>
    /// What the survey page shows: the survey state, the satellites in use, the logging time and
    /// the antenna height that resume hands to the receiver.
    /// </summary>
    class SurveyViewModel : BaseViewModel
    {
        private double _antennaHeight;
        private bool _timerRunning;

        public SurveyViewModel()
        {
            Title = "measure_point".Translate();
            SurveyManager.CurrentSurveyStateChanged += OnSurveyStateChanged;
            AppState.SatelliteManager.PropertyChanged += OnSatellitesChanged;
            // Starts ticking at once if the page opens while a survey is already measuring.
            StartTimer();
        }

        public SurveyManager.SurveyState State => AppState.SurveyManager.CurrentSurveyState;

        public string StateText
        {
            get
            {
                switch (State)
                {
                    case SurveyManager.SurveyState.Measuring: return "meas_running".Translate();
                    case SurveyManager.SurveyState.Idle: return "wait_state".Translate();
                    default: return "empty".Translate();
                }
            }
        }

        /// <summary>
        /// Resume is offered in every state but Measuring, and Stop in every state but Empty.
        /// </summary>
        public bool CanResume => State != SurveyManager.SurveyState.Measuring;

        public bool CanStop => State != SurveyManager.SurveyState.Empty;

        public string SatellitesUsed =>
            $"{AppState.SatelliteManager.SatelliteCountUsed} / {AppState.SatelliteManager.SatelliteCountSeen}";

        /// <summary>
        /// For example, 1 h 2 min 5 s shows as 01:02:05. hh is the hours part only, so days are not
        /// shown once logging passes 23:59:59.
        /// </summary>
        public string LoggingTime => AppState.SurveyManager.LoggingTime.ToString(@"hh\:mm\:ss");

        public double AntennaHeight
        {
            get { return _antennaHeight; }
            set
            {
                // An unchanged value raises no notification.
                if (value == _antennaHeight) return;
                _antennaHeight = value;
                OnPropertyChanged();
            }
        }

        public async Task ResumeSurvey()
        {
            // The height in the field goes to the manager. A false result is only logged, and the
            // page refreshes either way.
            if (!await AppState.SurveyManager.ResumeSurvey(AntennaHeight))
                LOG.i("Survey not resumed");
            Refresh();
        }

        public async Task StopSurvey()
        {
            await AppState.SurveyManager.StopSurvey();
            Refresh();
        }

        private void OnSurveyStateChanged(object sender, EventArgs e)
        {
            // The refresh is posted so that its notifications and any timer start run on the main
            // thread, whatever thread raises the event.
            Device.BeginInvokeOnMainThread(Refresh);
        }

        // raised on the main thread
        private void OnSatellitesChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(nameof(SatellitesUsed));
        }

        private void Refresh()
        {
            OnPropertyChanged(nameof(State));
            OnPropertyChanged(nameof(StateText));
            OnPropertyChanged(nameof(CanResume));
            OnPropertyChanged(nameof(CanStop));
            OnPropertyChanged(nameof(LoggingTime));
            // Starts ticking after a resume; the _timerRunning flag keeps a second timer from
            // starting while one still runs.
            StartTimer();
        }

        /// <summary>
        /// Ticks each second while the receiver is logging, so the time on the page runs.
        /// </summary>
        private void StartTimer()
        {
            if (_timerRunning || State != SurveyManager.SurveyState.Measuring) return;
            _timerRunning = true;
            // Device.StartTimer repeats while the callback returns true. The first tick after the
            // state leaves Measuring clears the flag and stops the timer, so a later StartTimer
            // can begin a new one.
            Device.StartTimer(TimeSpan.FromSeconds(1), () =>
            {
                OnPropertyChanged(nameof(LoggingTime));
                _timerRunning = State == SurveyManager.SurveyState.Measuring;
                return _timerRunning;
            });
        }
    }
}
