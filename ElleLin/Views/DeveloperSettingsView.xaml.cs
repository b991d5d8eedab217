using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElleLin.Views
{
    /// <summary>
    /// The developer settings the about page opens: logging switches and the log file buttons.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeveloperSettingsView : ContentView
    {
        public DeveloperSettingsView()
        {
            InitializeComponent();
        }
    }
}
