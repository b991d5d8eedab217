using System;
using System.ComponentModel;
using System.Threading.Tasks;
using ElleLin.Models;
using Trimble.Ssi.Connection;
using Xamarin.Forms;

namespace ElleLin.Services
{
    /// <summary>
    /// The survey: data logging on the connected receiver. Empty (no survey), Measuring (the
    /// receiver logs) or Idle (started, not logging now, e.g. after the connection was lost, until
    /// it is resumed).
    /// </summary>
    public class SurveyManager
    {
        public enum SurveyState
        {
            Empty,
            Measuring,
            Idle
        }

        private SurveyState currentSurveyState = SurveyState.Empty;
        private Instrument instrument;
        private TimeSpan loggedBefore = TimeSpan.Zero;

        /// <summary>Raised (sender: the survey manager) when CurrentSurveyState is set to a new value.</summary>
        public static event EventHandler CurrentSurveyStateChanged;

        public SurveyState CurrentSurveyState
        {
            get => currentSurveyState;
            set
            {
                if (value == currentSurveyState)
                {
                    return;
                }
                currentSurveyState = value;
                LOG.i("Survey state: " + value);
                CurrentSurveyStateChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>When the receiver started its current logging; null while not measuring.</summary>
        public DateTime? MeasuringStarted { get; private set; }

        /// <summary>Time logged in this survey (the earlier measuring spans plus the current one).</summary>
        public TimeSpan LoggingTime =>
            loggedBefore + (MeasuringStarted.HasValue ? DateTime.Now - MeasuringStarted.Value : TimeSpan.Zero);

        /// <summary>
        /// Starts logging on the connected receiver with the antenna height and the survey style
        /// (elevation mask, logging interval): a new survey from Empty, going on from Idle.
        /// False when there is no connected receiver, it is already measuring, or the receiver refuses.
        /// </summary>
        public async Task<bool> ResumeSurvey(double antennaHeight)
        {
            var current = AppState.CurrentInstrument;
            if (CurrentSurveyState == SurveyState.Measuring)
            {
                DependencyService.Get<IMessage>()?.ShortAlert("already_resumed", true);
                return false;
            }
            if (current == null || !current.IsConnected)
            {
                DependencyService.Get<IMessage>()?.ShortAlert("notconnected", true);
                return false;
            }
            Follow(current);
            var settings = Settings.Instance;
            if (!await current.StartLogging(antennaHeight, settings.ElevationMask, settings.LoggingInterval))
            {
                return false;
            }
            settings.LastSessionInfoValid = true;
            MeasuringStarted = DateTime.Now;
            CurrentSurveyState = SurveyState.Measuring;
            return true;
        }

        /// <summary>
        /// Ends the survey: logging stops on the receiver (if it is still connected), state Empty, and
        /// the last session is no longer valid.
        /// </summary>
        public async Task StopSurvey()
        {
            if (instrument != null && instrument.IsLogging)
            {
                await instrument.StopLogging();
            }
            Settings.Instance.LastSessionInfoValid = false;
            MeasuringStarted = null;
            loggedBefore = TimeSpan.Zero;
            CurrentSurveyState = SurveyState.Empty;
        }

        /// <summary>
        /// Follows the instrument that the survey logs on.
        /// </summary>
        private void Follow(Instrument next)
        {
            if (next == instrument)
            {
                return;
            }
            if (instrument != null)
            {
                instrument.PropertyChanged -= OnInstrumentPropertyChanged;
            }
            instrument = next;
            instrument.PropertyChanged += OnInstrumentPropertyChanged;
        }

        /// <summary>
        /// A measuring survey whose receiver is lost or disconnected waits (Idle) until it is resumed.
        /// </summary>
        private void OnInstrumentPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(Instrument.ConnectionState) || CurrentSurveyState != SurveyState.Measuring)
            {
                return;
            }
            var state = ((Instrument)sender).ConnectionState;
            if (state == ConnectionState.ConnectionLost || state == ConnectionState.Disconnected)
            {
                if (MeasuringStarted.HasValue)
                {
                    loggedBefore += DateTime.Now - MeasuringStarted.Value;
                }
                MeasuringStarted = null;
                CurrentSurveyState = SurveyState.Idle;
            }
        }
    }
}
