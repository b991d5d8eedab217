using System;
using System.Threading.Tasks;
using ElleLin.Services;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElleLin.Views.Utilities
{
    /// <summary>
    /// Says that the app is reconnecting to the named receiver; shown once per reconnect, the
    /// cancel button stops the auto-connect.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConnectAlertPage : PopupPage
    {
        public ConnectAlertPage(string receiverName)
        {
            InitializeComponent();
            ReceiverName.Text = receiverName;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            DependencyService.Get<ReceiverManager>().IsAutoConnectNotified = true;
        }

        async void OnCancelClicked(object sender, EventArgs e)
        {
            await RgPluginsPopupManager.PopIfAny();
            // Stopping waits for the auto-connect thread, so it runs off the main thread.
            await Task.Run(() => DependencyService.Get<ReceiverManager>().StopAutoConnectThread());
        }
    }
}
