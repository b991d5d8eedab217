/*
 * Shows the current-instrument view only when an instrument is connected, refreshes the
 * delete-files view model on each appearance, and makes Back cancel a running delete instead of
 * leaving.
 */
using System.Timers;
using ElleLin.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElleLin.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReceiverFilesPage : DLContentPage
    {
        readonly DeleteFilesViewModel _deleteFilesViewModel;

        public ReceiverFilesPage()
        {
            InitializeComponent();

            // Read after InitializeComponent so a context set by the XAML is present.
            _deleteFilesViewModel = BindingContext as DeleteFilesViewModel;
            
            CurInstrumentView.IsVisible =
                (_deleteFilesViewModel.CurrentInstrumentInfo != null)
                && _deleteFilesViewModel.CurrentInstrumentInfo.IsInstrumentConnected;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            _deleteFilesViewModel.Refresh();
        }

        protected override bool OnBackButtonPressed()
        {
            if (_deleteFilesViewModel != null && _deleteFilesViewModel.Running)
            {
                _deleteFilesViewModel?.CancelDeleteAllFiles();
                // Returning true consumes the press, so the page stays open while cancelling.
                return true;
            }

            return base.OnBackButtonPressed();
        }
    }
}
