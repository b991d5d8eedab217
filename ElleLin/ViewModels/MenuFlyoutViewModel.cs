/*
 * Builds the flyout menu's item groups and exposes connection and recording state for the flyout
 * to bind to. Each item pairs a translated title and icon with the page type to open and a numeric
 * Id from 1 to 9. The view model listens to the app's instrument-changed event and the survey
 * manager's state-changed event, and turns each into property-change notifications so bound
 * controls refresh.
 */
namespace ElleLin.ViewModels
{
    using System;
    using System.Collections.ObjectModel;
    using ElleLin.Models;
    using ElleLin.Resx;
    using ElleLin.Services;
    using ElleLin.Views;

    class MenuFlyoutViewModel : BaseViewModel
    {
        /// <summary>
        /// Settable lists, but the constructor fills each once and nothing here changes them later.
        /// </summary>
        public ObservableCollection<MenuFlyoutPageFlyoutMenuItem> UtilitiesMenuItems { get; set; }
        public ObservableCollection<MenuFlyoutPageFlyoutMenuItem> SettingsMenuItems { get; set; }
        public ObservableCollection<MenuFlyoutPageFlyoutMenuItem> HelpMenuItems { get; set; }
        /// <summary>
        /// Holds just the measure-point item, kept in its own collection and also reachable through
        /// MeasurePointMenuItem.
        /// </summary>
        public ObservableCollection<MenuFlyoutPageFlyoutMenuItem> ShortCutMeasureItem { get; set; }

        public bool IsRecording
        {
            get
            {
                // True while measuring or idle; with no survey manager both comparisons see null
                // and the result is false.
                return (AppState.SurveyManager?.CurrentSurveyState == SurveyManager.SurveyState.Measuring ||
                        AppState.SurveyManager?.CurrentSurveyState == SurveyManager.SurveyState.Idle);
            }
        }

        public bool? IsConnected
        {
            get
            {
                // Null when there is no instrument info, so bindings must handle three states.
                return AppState.CurrentInstrumentInfo?.IsInstrumentConnected;
            }
        }

        /// <summary>
        /// Plain public fields, so changing them later raises no property change.
        /// </summary>
        public double ListRowHeight = 90;
        public MenuFlyoutPageFlyoutMenuItem MeasurePointMenuItem;

        public MenuFlyoutViewModel()
        {
            // SurveyManager's event is reached through the type, so it is static and not tied to
            // one survey manager instance.
            AppState.CurrentInstrumentChanged += OnAppStateOnCurrentInstrumentChanged;
            SurveyManager.CurrentSurveyStateChanged += OnSurveyMeasuringStateChanged;

            // Id 9 sits outside the groups below, which use Ids 1 to 8.
            MeasurePointMenuItem = new MenuFlyoutPageFlyoutMenuItem
            {
                Id = 9,
                Title = "measure_point".Translate(),
                TargetType = typeof(SurveyPage),
                IconSrc = "add.png"
            };

            ShortCutMeasureItem = new ObservableCollection<MenuFlyoutPageFlyoutMenuItem>(new[] { MeasurePointMenuItem });

            UtilitiesMenuItems = new ObservableCollection<MenuFlyoutPageFlyoutMenuItem>(new[]
            {
                new MenuFlyoutPageFlyoutMenuItem
                {
                    // Ids continue across groups: 1 and 2 here, 3 and 4 in settings, and 5 to 8 in
                    // help.
                    Id = 1,
                    Title = "utilities_file_manager".Translate(),
                    TargetType = typeof(ReceiverFilesPage),
                    IconSrc = "file_selected.png"
                },
                new MenuFlyoutPageFlyoutMenuItem
                {
                    Id = 2,
                    Title = "utilities_share_data_files".Translate(),
                    TargetType = typeof(EmailDataFilesPage),
                    IconSrc = "email_selected.png"
                }
            });

            SettingsMenuItems = new ObservableCollection<MenuFlyoutPageFlyoutMenuItem>(new[]
            {
                new MenuFlyoutPageFlyoutMenuItem
                {
                    Id = 3,
                    Title = "rec_manager".Translate(),
                    TargetType = typeof(ReceiverConnectPage),
                    IconSrc = "receiver_selected.png"
                },
                new MenuFlyoutPageFlyoutMenuItem
                {
                    Id = 4,
                    Title = "settings_survey_style".Translate(),
                    TargetType = typeof(SurveySettingsPage),
                    IconSrc = "survey_selected.png"
                }
            });

            HelpMenuItems = new ObservableCollection<MenuFlyoutPageFlyoutMenuItem>(new[]
            {
                new MenuFlyoutPageFlyoutMenuItem
                {
                    // Both the contact and the feedback entries below open ContactPage; only the
                    // title and icon differ.
                    Id = 5,
                    Title = "help_help_faq".Translate(),
                    TargetType = typeof(FaqPage),
                    IconSrc = "help_selected.png"
                },
                new MenuFlyoutPageFlyoutMenuItem
                {
                    Id = 6,
                    Title = "help_contact_us".Translate(),
                    TargetType = typeof(ContactPage),
                    IconSrc = "contact_selected.png"
                },
                new MenuFlyoutPageFlyoutMenuItem
                {
                    Id = 7,
                    Title = "help_send_feed_back".Translate(),
                    TargetType = typeof(ContactPage),
                    IconSrc = "feedback_selected.png"
                },
                new MenuFlyoutPageFlyoutMenuItem
                {
                    Id = 8,
                    Title = "help_about".Translate(),
                    TargetType = typeof(AboutPage),
                    IconSrc = "about_selected.png"
                }
            });

        }

        private void OnAppStateOnCurrentInstrumentChanged(object sender, EventArgs e)
        {
            // "OnCurrentInstrumentChanged" matches no property of this class: the flyout page
            // listens for that exact name.
            OnPropertyChanged(nameof(IsConnected));
            OnPropertyChanged("OnCurrentInstrumentChanged");
        }

        private void OnSurveyMeasuringStateChanged(object sender, EventArgs e)
        {
            // Recording state is recomputed from the survey manager on the next read after this
            // notice.
            OnPropertyChanged(nameof(IsRecording));
        }
    }
}
