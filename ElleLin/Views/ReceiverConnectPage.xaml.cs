/*
 * Lists receivers, lets the user connect, disconnect or scan for a new one, and opens SurveyPage
 * once a receiver is connected. Every tap passes through the same gates in order: permissions,
 * Bluetooth, then IsTabAllowed, and only then reaches CheckAndConnect or the view model's
 * commands. Switching from a connected receiver to another is done in two steps: IsTabAllowed
 * confirms the disconnect and stores the target in _instrumentInConnectQ, and the ConnectionState
 * handler connects it after the Disconnected event arrives. UI refreshes are posted to the main
 * thread because the view model and collection events can fire from other threads.
 */
using System;
using System.Collections.Specialized;
using ElleLin.Models;
using ElleLin.Services;
using ElleLin.ViewModels;
using ElleLin.Views.Utilities;
using Trimble.Ssi.Connection;
using System.Windows.Input;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static Rg.Plugins.Popup.Services.PopupNavigation;
using TaskStatus = System.Threading.Tasks.TaskStatus;

namespace ElleLin.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReceiverConnectPage : DLContentPage
    {
        /// <summary>
        /// Taken from the XAML BindingContext with a type test, so it is null if the context is
        /// another type; the constructor then returns before subscribing to anything.
        /// </summary>
        private readonly ReceiverManagerViewModel _receiverMgrViewModel;
        /// <summary>
        /// Set only by IsTabAllowed after a confirmed switch, cleared at the start of each single
        /// tap, and consumed by the Disconnected branch of the state handler.
        /// </summary>
        private InstrumentInfo _instrumentInConnectQ = null;
        /// <summary>
        /// Constructor
        /// </summary>
        public ReceiverConnectPage()
        {
            InitializeComponent();

            _receiverMgrViewModel = BindingContext as ReceiverManagerViewModel;
            // Runs before the null check because RefreshLabelText tolerates a null view model and
            // then shows the recent-receivers wording.
            RefreshLabelText();

            if (_receiverMgrViewModel == null)
            {
                return;
            }

            // Subscribed once for the page's lifetime, unlike the collection handler, which is
            // attached only while the page is visible.
            _receiverMgrViewModel.PropertyChanged += OnAppStateOnCurrentInstrumentChanged;
            RefreshInstrumentInfo();

            if (_receiverMgrViewModel != null && _receiverMgrViewModel.RecentInstruments.Count == 0)
            {
                // With no recently connected receivers there is nothing to pick, so the scan page
                // is opened at once; the push cannot be awaited inside a constructor.
                Navigation.PushAsync(new ScanReceiversPage());
            }
        }

        /// <summary>
        /// The function switches the page to the connected instrument view
        /// </summary>
        private void RefreshInstrumentInfo()
        {
            // When called off the UI thread, the method re-posts itself to the main thread and
            // returns, so the controls below are touched only there.
            if (Device.IsInvokeRequired)
            {
                Device.BeginInvokeOnMainThread(RefreshInstrumentInfo);
                return;
            }

            AppState.CurrentInstrumentInfo?.UpdateBatteryInfo();
            // The connected-instrument view shows only when a current instrument exists and
            // reports IsConnected.
            CurInstrumentView.IsVisible = AppState.CurrentInstrument != null &&
                                            AppState.CurrentInstrument.IsConnected;
        }

        /// <summary>
        /// update the displayed device information
        /// </summary>
        public void RefreshView()
        {
            RefreshLabelText();
            RefreshInstrumentInfo();
        }

        /// <summary>
        /// Override
        /// </summary>
        protected override void OnAppearing()
        {
            // ConnectedInstruments is static; attaching here and detaching in OnDisappearing means
            // only the visible page reacts to its changes.
            ReceiverManagerViewModel.ConnectedInstruments.CollectionChanged +=
                ConnectedInstrument_CollectionChanged;
            RefreshView();
            base.OnAppearing();
        }

        /// <summary>
        /// Displays auto connect alert
        /// </summary>
        public async void DisplayAutoConnectAlert()
        {
            var receiverManager = DependencyService.Get<ReceiverManager>();
            // The popup appears only when all four hold: there is a current receiver, auto-connect
            // has not been notified yet, auto-connect is running, and the receiver is not
            // connected.
            if (_receiverMgrViewModel.CurrentInstrumentInfo != null &&
                !receiverManager.IsAutoConnectNotified &&
                receiverManager.IsAutoConnectRunning &&
                !_receiverMgrViewModel.CurrentInstrumentInfo.IsInstrumentConnected)
            {
                var alert = new ConnectAlertPage(
                    _receiverMgrViewModel.CurrentInstrumentInfo.Name);
                // Instance is the popup navigation service from the static using, so the alert is
                // shown as a popup rather than pushed on the page stack.
                await Instance.PushAsync(alert, true);
            }
        }

        /// <summary>
        /// Both property checks run on every event, so a single notification can take the
        /// data-logging branch and the connection-state branch independently.
        /// </summary>
        private async void OnAppStateOnCurrentInstrumentChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            var instrument = _receiverMgrViewModel?.CurrentInstrumentInfo;
            // A connected receiver reporting data-logging support triggers the measure page,
            // subject to the auto-connect rule in CheckAndPushMeasurePage.
            if (e.PropertyName.Equals(nameof(InstrumentInfo.SupportsDataLogging)) && instrument != null &&
                    instrument.IsInstrumentConnected && instrument.SupportsDataLogging)
            {
                CheckAndPushMeasurePage();
                await _receiverMgrViewModel.ConnectingPopUp(null, instrument.ConnectionState);
            }

            if (e.PropertyName.Equals(nameof(InstrumentInfo.ConnectionState)))
            {
                RefreshInstrumentInfo();
                if (instrument != null)
                    switch (instrument.ConnectionState)
                    {
                        case ConnectionState.Connected:
                            await _receiverMgrViewModel.ConnectingPopUp(null, instrument.ConnectionState);
                            break;
                        case ConnectionState.Disconnected:
                            await _receiverMgrViewModel.ConnectingPopUp(null, instrument.ConnectionState);
                            // A queued receiver exists only when the user confirmed switching away
                            // from a connected one. It is cleared before it is connected, so a
                            // later Disconnected event does not connect it a second time.
                            if (_instrumentInConnectQ != null)
                            {
                                var queued = _instrumentInConnectQ;
                                _instrumentInConnectQ = null;
                                // wait 2 seconds to complete disconnect process & start new connect
                                await Task.Delay(2000);
                                Settings.Instance.LastSessionInfoValid = false;
                                CheckAndConnect(queued);
                            }
                            break;
                        case ConnectionState.Incompatible:
                            // display 'auto-connect' alert
                            Device.BeginInvokeOnMainThread(DisplayAutoConnectAlert);
                            break;
                        default:
                            break;
                    };
            }
        }

        /// <summary>
        /// Override
        /// </summary>
        protected override void OnDisappearing()
        {
            ReceiverManagerViewModel.ConnectedInstruments.CollectionChanged -=
                ConnectedInstrument_CollectionChanged;
            base.OnDisappearing();
        }

        private void ConnectedInstrument_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only the first connected instrument is examined to decide whether to open the
            // measure page.
            if (ReceiverManagerViewModel.ConnectedInstruments.Count > 0)
            {
                RefreshLabelText();
                if (ReceiverManagerViewModel.ConnectedInstruments[0].IsInstrumentConnected)
                {
                    // Push surveyPage during page disappears and move to real time point page.
                    Device.BeginInvokeOnMainThread(PushMeasurePage);
                }
            }

            // Runs whether or not the collection is empty, so the connected view also hides when
            // the last instrument is removed.
            Device.BeginInvokeOnMainThread(RefreshInstrumentInfo);
        }

        private void RefreshLabelText()
        {
            if (Device.IsInvokeRequired)
            {
                Device.BeginInvokeOnMainThread(RefreshLabelText);
                return;
            }

            // A null view model falls to the else branch, showing the available-devices title and
            // the recently-connected message.
            if (_receiverMgrViewModel != null && _receiverMgrViewModel.RecentInstruments.Count == 0)
            {
                // Change the label text to No recently connected receivers
                ReceiverListPageTitle.Text = "NoRecentReceivers".Translate();
                ReceiverListPageMessage.IsVisible=false;
            }
            else
            {
                ReceiverListPageTitle.Text = "available_devices".Translate();
                ReceiverListPageMessage.IsVisible = true;
                ReceiverListPageMessage.Text = "recently_connected".Translate();
            }
        }

        private void CheckAndPushMeasurePage()
        {
            ReceiverManager receiverManager = DependencyService.Get<ReceiverManager>();
            // Pushes unless auto-connect is both notified and running. For example, notified=true
            // and running=false still pushes; only true/true suppresses it.
            if (!receiverManager.IsAutoConnectNotified || !receiverManager.IsAutoConnectRunning)
            {
                // Push surveyPage
                Device.BeginInvokeOnMainThread(PushMeasurePage);
            }
        }
        private async void PushMeasurePage()
        {
            bool needPush = false;
            // needPush stays false only when the main page is a NavigationPage already showing
            // SurveyPage, which avoids stacking a second SurveyPage. Otherwise the push goes
            // through MainPage.Navigation even if MainPage is not a NavigationPage.
            var navPage = Application.Current.MainPage as NavigationPage;
            if (navPage == null)
            {
                needPush = true;
            }
            else if (navPage.CurrentPage.GetType() != typeof(SurveyPage))
                needPush = true;

            if (needPush)
                await Application.Current.MainPage.Navigation.PushAsync(new SurveyPage());
        }

        /// <summary>
        /// A null argument to IsTabAllowed means a scan was requested. When a receiver is
        /// connected, the user must confirm the disconnect, and a confirmed disconnect returns
        /// true, so the scan page opens straight away.
        /// </summary>
        private async void OnConnectNewReceiverButtonTapped(object sender, EventArgs e)
        {
            if (!await AppState.PermissionsManager.GetBtAndLocationPermissionsAsync()) {
                return;
            }

            if (!await CheckBluetooth()) {
                return;
            }

            if (!await IsTabAllowed(null))
            {
                return;
            }
            await Navigation.PushAsync(new ScanReceiversPage());
        }

        /// <summary>
        /// Called when the tapped event is invoked.
        /// </summary>
        public ICommand InstrumentInfoTabbed
        {
            // Each read builds a new Command around the handler; the command has no CanExecute of
            // its own.
            get { return new Command(HandleInstrumentInfoTabbed); }
        }

        /// <summary>
        /// Processor for the tapped event.
        /// </summary>
        /// <param name="item">The item tapped.</param>
        private async void HandleInstrumentInfoTabbed(object item)
        {
            if (!await AppState.PermissionsManager.GetBtAndLocationPermissionsAsync()) {
                return;
            }

            if (!await CheckBluetooth())
            {
                return;
            }

            // Non-InstrumentInfo items, including null, are ignored after the permission and
            // Bluetooth prompts have already run.
            InstrumentInfo tapInstrument = item as InstrumentInfo;
            if (tapInstrument == null)
                return;

            // Drops any earlier queued receiver so that only the latest confirmed switch is
            // connected after a disconnect.
            _instrumentInConnectQ = null;
            // False also covers a confirmed switch; in that case the connection happens later from
            // the Disconnected handler, not here.
            if (!await IsTabAllowed(tapInstrument))
            {
                return;
            }

            CheckAndConnect(tapInstrument);
        }

        /// <summary>
        /// Check connection status & open measure page if connected.
        /// </summary>
        /// <param name="instrument"> handle interaction for.</param>
        public async void CheckAndConnect(InstrumentInfo instrument)
        {
            // Switching on the nullable state sends a null instrument to default. Connecting,
            // Disconnecting and other states are also ignored.
            switch (instrument?.ConnectionState)
            {
                case Trimble.Ssi.Connection.ConnectionState.Disconnected:
                case Trimble.Ssi.Connection.ConnectionState.Incompatible:
                    if (_receiverMgrViewModel.ClickItemCommand.CanExecute(instrument))
                    {
                        LOG.i("Connect (Receiver Manager): " + instrument.Name);
                        // Execute runs on a thread-pool thread and is awaited, so this method
                        // finishes only after the command returns.
                        await Task.Run(() =>
                        {
                            _receiverMgrViewModel.ClickItemCommand.Execute(instrument);
                        });
                    }
                    break;
                case Trimble.Ssi.Connection.ConnectionState.Connected:
                    // Open Measure Page
                    PushMeasurePage();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Called when the long-press event is invoked.
        /// </summary>
        public ICommand InstrumentInfoDoubleTabbed
        {
            get { return new Command(HandleInstrumentInfoDoubleTabbed); }
        }

        /// <summary>
        /// Processor for the long-press event.
        /// </summary>
        /// <param name="item">The item pressed.</param>
        private async void HandleInstrumentInfoDoubleTabbed(object item)
        {
            // Unlike the single tap and the scan button, this path checks only Bluetooth and not
            // permissions.
            if (!await CheckBluetooth())
            {
                return;
            }

            InstrumentInfo tapInstrument = item as InstrumentInfo;
            if (tapInstrument == null)
                return;

            // If another receiver is connected and the user confirms, this tapped receiver is
            // queued and returns false. The later Disconnected event then connects it instead of
            // disconnecting it.
            if (!await IsTabAllowed(tapInstrument))
            {
                return;
            }

            if (_receiverMgrViewModel.DoubleClickItemCommand.CanExecute(tapInstrument))
            {
                // Only Connected and Incompatible receivers are disconnected; any other state is a
                // silent no-op.
                switch (tapInstrument.ConnectionState)
                {
                    case Trimble.Ssi.Connection.ConnectionState.Connected:
                    case Trimble.Ssi.Connection.ConnectionState.Incompatible:
                        LOG.i("Disconnect: " + tapInstrument.Name);
                        // Not awaited, so the handler returns while the disconnect command is
                        // still running.
                        Task.Run(() =>
                        {
                            _receiverMgrViewModel.DoubleClickItemCommand.Execute(tapInstrument);
                        });
                        break;
                }
            }
        }

        /// <summary>
        /// Checks the bluetooth is turn ON/OFF
        /// </summary>
        public async Task<bool> CheckBluetooth()
        {
            // A disabled adapter always yields false, even when the user accepts and
            // EnableBluetooth is called. The user has to repeat the action once Bluetooth is on.
            if (!DependencyService.Get<IOsSpecific>().CheckBluetoothIsEnabled(false))
            {
                if (await DependencyService.Get<IMessage>().Confirm("dialog_bt_unavail".Translate(),
                        "dialog_ref_mess".Translate(), "exit_dialog_yes".Translate(), "exit_dialog_no".Translate()))
                {
                    DependencyService.Get<IOsSpecific>().EnableBluetooth();
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// bStartScan only selects the wording. For example, with a receiver named R1 and
        /// bStartScan=false, the body is the translated "connected" text, then " to R1. ", then the
        /// switch-receiver text.
        /// </summary>
        private async Task<bool> ConfirmToDisconnect(InstrumentInfo chkInstrument, bool bStartScan = false)
        {
            string body = string.Empty;
            string title = string.Empty;
            // display message to disconnect current session
            if (bStartScan)
            {
                title = "desc_scan_for_receiver".Translate();
                body = "connected".Translate() + " to " + chkInstrument.Name + ". " + "disconnect_new_scan".Translate();
            }
            else
            {
                title = "connect_to_receiver".Translate();
                body = "connected".Translate() + " to " + chkInstrument.Name + ". " + "disconnect_switch_recv".Translate();
            }

            // True requires both the user's Yes and ProceedDisconnect reporting success; a No
            // skips the disconnect entirely.
            if (await DependencyService.Get<IMessage>().Confirm(title, body,
                 "exit_dialog_yes".Translate(), "exit_dialog_no".Translate()))
                if (await _receiverMgrViewModel.ProceedDisconnect())
                    return true;

            return false;
        }

        /// <summary>
        /// Checks whether the tap may proceed with the current connection state.
        /// </summary>
        /// <param name="tapInstrument">current instrument tapped</param>
        public async Task<bool> IsTabAllowed(InstrumentInfo tapInstrument)
        {
            // With no current receiver every tap is allowed. When connected, a scan needs a
            // confirmed disconnect and returns true, while a different receiver needs a confirmed
            // disconnect, gets queued and returns false. A tap on the same receiver falls through,
            // reaches the final true, and CheckAndConnect then opens the measure page.
            if (AppState.CurrentInstrumentInfo != null)
            {
                if (AppState.CurrentInstrumentInfo.IsInstrumentConnected)  // connected status
                {
                    if (tapInstrument == null) // bluetooth search requested
                    {
                        // Need to disconnect the current instrument session and proceed with scan
                        if (!await ConfirmToDisconnect(AppState.CurrentInstrumentInfo, true))
                        {
                            // disconnect current session cancelled
                            return false;
                        }
                        LOG.d("Disconnected: " + AppState.CurrentInstrumentInfo.Name + "to start new BT scan");
                        return true;
                    }

                    // Whether the tapped item counts as the current receiver depends on
                    // InstrumentInfo's Equals.
                    if (!AppState.CurrentInstrumentInfo.Equals(tapInstrument))
                    {
                        // Need to disconnect the current instrument session and proceed with new connection connection
                        if (!await ConfirmToDisconnect(AppState.CurrentInstrumentInfo))
                        {
                            // disconnect current session cancelled
                            return false;
                        }
                        LOG.d("Disconnected: " + AppState.CurrentInstrumentInfo.Name + "to connect" + tapInstrument.Name);

                        // disconnect current session confirmed
                        _instrumentInConnectQ = tapInstrument;

                        // False stops the caller from connecting now, while the old session is
                        // still disconnecting.
                        return false;
                    }
                }

                // Reached when nothing is connected, or when the same receiver was tapped. A
                // receiver mid-connect or mid-disconnect blocks the tap with a message.
                if (AppState.CurrentInstrumentInfo.ConnectionState == Trimble.Ssi.Connection.ConnectionState.Connecting)
                {
                    await DependencyService.Get<IMessage>().MsgBox("connect_to_receiver".Translate(),
                         "progress_connecting".Translate() + " " + AppState.CurrentInstrumentInfo.Name);
                    return false;
                }
                else if (AppState.CurrentInstrumentInfo.ConnectionState == Trimble.Ssi.Connection.ConnectionState.Disconnecting)
                {
                    await DependencyService.Get<IMessage>().MsgBox("connect_to_receiver".Translate(),
                         "progress_disconnecting".Translate() + " " + AppState.CurrentInstrumentInfo.Name);
                    return false;
                }
            }

            return true;
        }
    }
}
