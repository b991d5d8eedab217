/*
 * Code-behind for a compiled XAML page that exposes a bindable command, which pushes a plain page
 * showing DeveloperSettingsView onto the navigation stack.
 */
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElleLin.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutPage : DLContentPage
    {
        public AboutPage()
        {
            InitializeComponent();
        }

        public ICommand LogSettingsCommand
        {
            // Each read of the property builds a new Command instance, so every binding gets its
            // own.
            get { return new Command(HandleLogSettingsCommand); }
        }

        private void HandleLogSettingsCommand()
        {
            Navigation.PushAsync(new ContentPage { Content = new DeveloperSettingsView() });
        }
    }
}
