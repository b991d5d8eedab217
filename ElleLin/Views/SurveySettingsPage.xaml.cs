using System.Globalization;
using ElleLin.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElleLin.Views
{
    /// <summary>
    /// The survey style that resume hands to the receiver: elevation mask (0 to 10 degrees) and
    /// logging interval (seconds), kept in Settings.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SurveySettingsPage : DLContentPage
    {
        public SurveySettingsPage()
        {
            InitializeComponent();
            ElevationMaskField.Text = Settings.Instance.ElevationMask.ToString(CultureInfo.InvariantCulture);
            LoggingIntervalField.Text = Settings.Instance.LoggingInterval.ToString(CultureInfo.InvariantCulture);
        }

        void OnElevationMaskUnfocused(object sender, FocusEventArgs e)
        {
            if (int.TryParse(ElevationMaskField.Text, NumberStyles.Integer, CultureInfo.InvariantCulture, out int mask) && mask >= 0 && mask <= 10)
            {
                Settings.Instance.ElevationMask = mask;
            }
            else
            {
                DependencyService.Get<IMessage>().ShortAlert("elevation_mask_error", true);
            }
            ElevationMaskField.Text = Settings.Instance.ElevationMask.ToString(CultureInfo.InvariantCulture);
        }

        void OnLoggingIntervalUnfocused(object sender, FocusEventArgs e)
        {
            // An interval must be at least one second; anything else leaves the kept value.
            if (int.TryParse(LoggingIntervalField.Text, NumberStyles.Integer, CultureInfo.InvariantCulture, out int interval) && interval > 0)
            {
                Settings.Instance.LoggingInterval = interval;
            }
            LoggingIntervalField.Text = Settings.Instance.LoggingInterval.ToString(CultureInfo.InvariantCulture);
        }
    }
}
