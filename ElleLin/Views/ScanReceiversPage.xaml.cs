/*
 * Shows a page that runs a Bluetooth scan through its view model while it is on screen and stops
 * the scan when it leaves. It also keeps two round buttons sized to a third of the page's shorter
 * side. Tapping a row runs the view model's item command with the tapped instrument, then returns
 * to the previous page.
 */
using System;
using ElleLin.ViewModels;
using ElleLin.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElleLin.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ScanReceiversPage : ContentPage
    {
        private ReceiverManagerViewModel _receiverMgrViewModel;
        public ScanReceiversPage()
        {
            InitializeComponent();
            // Read after InitializeComponent so that a binding context set by the page markup is
            // in place; the cast gives null for any other type.
            _receiverMgrViewModel = this.BindingContext as ReceiverManagerViewModel;
        }

        /// <summary>
        /// sets the size and corner radius of buttons on screen rotation
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            double size;
            // The shorter side is used, so 300x600 and 600x300 both give a size of 100 and a
            // corner radius of 50.
            if (height > width)
                size = width / 3d;
            else
                size = height / 3d;

            StartScanButImage.HeightRequest = size;
            StartScanButImage.WidthRequest = size;
            // The size is truncated to an int before the integer halving, so a size of 101.7 gives
            // a radius of 50.
            StartScanButImage.CornerRadius = (int)size / 2;

            StopScanButImage.HeightRequest = size;
            StopScanButImage.WidthRequest = size;
            StopScanButImage.CornerRadius = (int)size / 2;
        }

        /// <summary>
        /// page appearing method. start scanning bluetooth
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            _receiverMgrViewModel.StartBluetoothScan();
        }

        /// <summary>
        /// called when closing the page. stops scanning bluetooth
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            _receiverMgrViewModel.StopBluetoothScan();
        }

        /// <summary>
        /// listview row tap event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        async void Receiver_ItemSelected(object sender, ItemTappedEventArgs e)
        {
            var tapInstrument = e.Item as InstrumentInfo;


            if (tapInstrument == null)
                return;

            if (_receiverMgrViewModel.ClickItemCommand.CanExecute(tapInstrument))
            {
                LOG.i("Connect (Scan receiver page): " + tapInstrument.Name);
                // Execute runs on a pool thread, and awaiting it holds the pop until it returns.
                await System.Threading.Tasks.Task.Run(() => _receiverMgrViewModel.ClickItemCommand.Execute(tapInstrument));
            }

            // The page pops even when the command refused the instrument.
            await Navigation.PopAsync();
        }
    }
}
