using ElleLin.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElleLin.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EmailDataFilesPage : DLContentPage
    {
        readonly EmailDataFilesViewModel _emailDataFilesViewModel;

        public EmailDataFilesPage()
        {
            InitializeComponent();
            _emailDataFilesViewModel = BindingContext as EmailDataFilesViewModel;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Reloads the file list each time the page is shown.
            _emailDataFilesViewModel.Refresh();
        }

        protected override bool OnBackButtonPressed()
        {
            if (_emailDataFilesViewModel != null && _emailDataFilesViewModel.Running)
            {
                // Back cancels the running copy and keeps the page open.
                _emailDataFilesViewModel.CancelImport();
                return true;
            }

            return base.OnBackButtonPressed();
        }
    }
}
