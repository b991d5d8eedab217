/*
 * Code-behind for a flyout menu page that creates its own MenuFlyoutViewModel, sizes the utilities
 * and settings lists to fit their rows, and exposes the XAML lists through public fields. When the
 * view model raises a property change named "OnCurrentInstrumentChanged", the utilities list and
 * shortcut menu are enabled or disabled by the connection state, and the menu item colour is
 * updated with them. Selecting the third help row opens an email composer for feedback.
 */
using System.Linq;
using ElleLin.ViewModels;
using ElleLin.Views;
using Xamarin.Forms.Xaml;
using Xamarin.Forms;
using System.ComponentModel;
using System;
using ElleLin.Models;
using Plugin.Messaging;

namespace ElleLin.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MenuFlyoutPageFlyout : DLContentPage
    {
        public ListView UtilitiesListView;
        public ListView SettingsListView;
        public ListView HelpListView;
        public ListView ShortcutView;
        MenuFlyoutViewModel menuViewModel;

        /// <summary>
        /// Backed by utilitiesListViewColor and raises the change under its own name so bound rows
        /// repaint; it starts LightGray, the disconnected colour.
        /// </summary>
        public Color connectMenuItemsClr
        {
            get
            {
                return utilitiesListViewColor;
            }
            set
            {
                utilitiesListViewColor = value; OnPropertyChanged("connectMenuItemsClr");
            }
        }
        Color utilitiesListViewColor = Color.LightGray;

        public Color SettingsListViewColor
        {
            get
            {
                return settingsViewColor;
            }
            set
            {
                settingsViewColor = value; OnPropertyChanged("SettingsListViewColor");
            }
        }
        Color settingsViewColor = Color.Gray;

        public MenuFlyoutPageFlyout()
        {
            InitializeComponent();

            BindingContext = new MenuFlyoutViewModel();
            UtilitiesListView = UtilityListView;
            menuViewModel = BindingContext as MenuFlyoutViewModel;
            // Height is row count times row height, e.g. 5 items at 44 gives 220, so every row
            // shows without scrolling; menuViewModel must be read from BindingContext first.
            UtilityListView.HeightRequest = menuViewModel.UtilitiesMenuItems.Count() * menuViewModel.ListRowHeight;
            SettingsListView = SettingsList;
            SettingsListView.HeightRequest = menuViewModel.SettingsMenuItems.Count() * menuViewModel.ListRowHeight;
            HelpListView = HelpList;
            ShortcutView = ShortCutMenu;
            HelpListView.ItemSelected += OnHelpItemSelected;
            menuViewModel.PropertyChanged += OnMenuViewModelPropertyChanged;
        }

        void OnHelpItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var selectedIndex = e.SelectedItemIndex;
            // Index 2 is the third row; selecting any other row does nothing here.
            if (selectedIndex == 2)//feedback only
            {
                var messenger = CrossMessaging.Current.EmailMessenger;
                // When the device cannot send mail, the selection is silently ignored.
                if (messenger.CanSendEmail)
                {
                    var builder = new EmailMessageBuilder()
                        .To(StringExtensions.Translate("send_fb_email"))
                        .Subject(StringExtensions.Translate("send_fb") + " ElleLin")
                        .Body(StringExtensions.Translate("send_fb") + " ElleLin");

                    messenger.SendEmail(builder.Build());
                }
            }
        }

        void OnMenuViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "OnCurrentInstrumentChanged")
            {
                // The view model reports an instrument change under this property name; the row
                // colours have no binding of their own, so they are set here with the lists.
                SetUtilitiesState(menuViewModel.IsConnected == true);
            }
        }

        void SetUtilitiesState(bool state)
        {
            // Connected gives Gray and disconnected LightGray.
            connectMenuItemsClr = state ? Color.Gray : Color.LightGray;

            // The enable changes are queued onto the UI thread, so the view model may raise the
            // event from another thread.
            Device.BeginInvokeOnMainThread(() =>
            {
                UtilitiesListView.IsEnabled = state;
                ShortCutMenu.IsEnabled = state;
            });
        }
    }
}
