/*
 * Routes taps from the four flyout menu lists to one handler that opens the chosen page. If the
 * receiver-connect page already roots the detail navigation stack, it is refreshed and shows its
 * auto-connect alert rather than being pushed again. The survey page is pushed on the app's main
 * navigation, and other targets are created by reflection. Finish closes the flyout and clears the
 * selection after each navigation.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ElleLin.Models;

namespace ElleLin.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MenuFlyoutPage : FlyoutPage
    {
        public MenuFlyoutPage()
        {
            InitializeComponent();
            // Open page selection when clicked
            FlyoutPage.UtilitiesListView.ItemSelected += ListView_ItemSelected;
            FlyoutPage.SettingsListView.ItemSelected += ListView_ItemSelected;
            FlyoutPage.HelpListView.ItemSelected += ListView_ItemSelected;
            FlyoutPage.ShortcutView.ItemSelected += ListView_ItemSelected;
            NavigationPage.SetHasNavigationBar(this, false);
        }

        private void ListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            if (e.SelectedItem is MenuFlyoutPageFlyoutMenuItem item)
            {
                // Do nothing if nothing was selected
                if (item.TargetType == null)
                    return;

                // Reconnect if the current detail page's root is the ReceiverConnectPage,
                // i.e. user in second level of the Receiver Connect page.
                if (item.TargetType == typeof(ReceiverConnectPage))
                {

                    if (App.Current.MainPage is NavigationPage MainNaviPage)
                    {
                        if (MainNaviPage.CurrentPage is MenuFlyoutPage MenuFlyoutCurrentPage)
                        {
                            if (MenuFlyoutCurrentPage.Detail is NavigationPage CurrNavPage) {
                                // Only the stack root is checked, so this also matches when a
                                // deeper page is on top.
                                if (CurrNavPage.Navigation.NavigationStack[0] is ReceiverConnectPage RecvConPageInstance)
                                {
                                    Finish(sender);

                                    RecvConPageInstance.RefreshView();
                                    // The alert runs on a background task that is not awaited.
                                    Task.Run(() => RecvConPageInstance.DisplayAutoConnectAlert());

                                    return;
                                }
                            }
                        }
                    }
                }
                // PushAsync on the main page's navigation.
                if (item.TargetType == typeof(SurveyPage))
                {
                    Xamarin.Forms.Application.Current.MainPage.Navigation.PushAsync(new SurveyPage());
                    Finish(sender);
                    return;
                }

                // The target type needs a public parameterless constructor and must derive from
                // Page, or this throws.
                var page = (Page)Activator.CreateInstance(item.TargetType);
                // The receiver-connect page gets an empty title; other pages take the menu item's
                // title.
                page.Title = item.TargetType != typeof(ReceiverConnectPage) ? item.Title : string.Empty;

                Navigation.PushAsync(page);

                    Finish(sender);
            }
        }

        private void Finish(object sender)
        {

            IsPresented = false;
            // Unselect flyout item.
            if (sender is ListView listView)
                listView.SelectedItem = null;
        }
    }
}
