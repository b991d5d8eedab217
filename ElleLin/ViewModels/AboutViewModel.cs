/*
 * Exposes app and SDK version strings, three support commands and three settings switches for the
 * about screen. Each command is handed to the shared support manager, and each switch reads and
 * writes the settings singleton directly.
 */
namespace ElleLin.ViewModels
{
    using System.Windows.Input;
    using ElleLin.Models;
    using Trimble.Ssi.DriverManagement;
    using Xamarin.Forms;

    public class AboutViewModel : BaseViewModel
    {
        public AboutViewModel()
        {
            this.Title = "help_about".Translate();
        }

        public string AppVersion
        {
            // Asks the platform service on every read, so nothing is cached here.
            get { return DependencyService.Get<IOsSpecific>().AppVersion; }
        }

        public string SsiVersion
        {
            get { return DriverVersion.SdkVersion; }
        }

        /// <summary>
        /// Expression-bodied, so each read builds a new Command around the support manager's
        /// method.
        /// </summary>
        public ICommand DeleteTpsdkLogFiles => new Command(AppState.SupportManager.ExecuteDeleteTpsdkLogFiles);

        public ICommand SendLogFileCommand => new Command(AppState.SupportManager.SendLogFile);
        public ICommand DeleteTdlLogFiles => new Command(AppState.SupportManager.ExecuteDeleteTdlLogFiles);

        public bool TpsdkLogging
        {
            // Writes go straight to the settings instance and raise no property change here.
            get { return Settings.Instance.TpsdkLogging; }
            set
            {
                Settings.Instance.TpsdkLogging = value;
            }
        }

        public bool BtNameFilter
        {
            get { return Settings.Instance.BtNameFilter; }
            set
            {
                Settings.Instance.BtNameFilter = value;
            }
        }

        public bool UsePhoneKeyboard
        {
            get { return Settings.Instance.UsePhoneKeyboard; }
            set
            {
                Settings.Instance.UsePhoneKeyboard = value;
            }
        }
    }

}
