/*
 * Builds the app's single Application object: it resets the shared AppState, shows the flyout menu
 * page inside a navigation page, and records through the lifecycle callbacks whether the app is in
 * the foreground.
 */
using ElleLin.Models;
using ElleLin.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElleLin
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {
        /// <summary>
        /// Static so that IsAppActive can read it without an App instance; it stays false until
        /// OnStart runs.
        /// </summary>
        private static bool isActive;

        public App()
        {
            InitializeComponent();
            // Runs before the first page is created, so that page finds the managers and the
            // recent receivers already set.
            AppState.Init();
            MainPage = new NavigationPage(new MenuFlyoutPage());
        }

        /// <summary>
        /// False while the app sleeps in the background.
        /// </summary>
        public static bool IsAppActive() => isActive;

        protected override void OnStart() => isActive = true;

        protected override void OnSleep() => isActive = false;

        protected override void OnResume() => isActive = true;
    }
}
