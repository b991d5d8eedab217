/*
 * Drives the receiver manager screen. It keeps a copy of AppState's recent instruments, newest
 * connection first, and tracks the current instrument and whether it is connected. It runs a
 * Bluetooth scan on a worker task that adds each device found to AvailableInstruments on the main
 * thread, and IsScanningBT enables or disables the start and stop commands. Tapping an item shows
 * a connecting popup, makes the item AppState's current instrument and connects through the
 * ReceiverManager service. Double-tapping asks for confirmation and then disconnects, first
 * offering to open the survey page while a survey is not empty.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Input;
using Trimble.Ssi.Connection;
using ElleLin.Models;
using ElleLin.Services;
using ElleLin.Views;
using Xamarin.Forms;
using Command = Xamarin.Forms.Command;
using SurveyState = ElleLin.Services.SurveyManager.SurveyState;

namespace ElleLin.ViewModels
{
    public class ReceiverManagerViewModel : BaseViewModel
    {
        private bool isScanningBT;
        /// <summary>
        /// The instrument whose PropertyChanged this view model is subscribed to, kept so that
        /// handler can be removed when another instrument becomes current.
        /// </summary>
        private InstrumentInfo followedInstrumentInfo;

        /// <summary>
        /// A sorted copy of AppState.RecentInstruments, rebuilt in full on every change to that
        /// collection.
        /// </summary>
        public ObservableCollection<InstrumentInfo> RecentInstruments { get; } =
            new ObservableCollection<InstrumentInfo>();

        /// <summary>
        /// Devices found by the latest scan; cleared when a scan starts, and filled only on the
        /// main thread.
        /// </summary>
        public ObservableCollection<InstrumentInfo> AvailableInstruments { get; } =
            new ObservableCollection<InstrumentInfo>();

        public ReceiverManagerViewModel()
        {
            Title = StringExtensions.Translate("rec_manager");

            ScanBluetoothDevicesCommand = new Command(StartBluetoothScan, CanStartBluetoothScan);
            StopScanBluetoothDevicesCommand = new Command(StopBluetoothScan, CanStopBluetoothScan);

            // These subscriptions keep RecentInstruments and ConnectedInstruments in step with
            // AppState, and the fill below covers instruments that were already present before the
            // first change event.
            AppState.CurrentInstrumentInfoChanged += OnAppStateOnCurrentInstrumentInfoChanged;
            AppState.RecentInstruments.CollectionChanged += RecentInstrumentInfosOnCollectionChanged;

            FillRecentInstrumentList();
        }

        /// <summary>
        /// Ignores what e says changed and rebuilds the whole list, so the newest-first order holds
        /// after any add, remove, move or reset.
        /// </summary>
        private void RecentInstrumentInfosOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            RecentInstruments.Clear();
            FillRecentInstrumentList();
        }

        private void FillRecentInstrumentList()
        {
            foreach (var instrumentInfo in AppState.RecentInstruments.OrderByDescending(instrument =>
                instrument.LastConnectedDateTime))
            {
                RecentInstruments.Add(instrumentInfo);
            }
        }

        /// <summary>
        /// Notifies bindings and then rebuilds ConnectedInstruments so it holds the new current
        /// instrument only if it is already connected, or nothing when there is no current
        /// instrument.
        /// </summary>
        private void OnAppStateOnCurrentInstrumentInfoChanged(object sender, EventArgs args)
        {
            OnPropertyChanged(nameof(CurrentInstrumentInfo));

            ConnectedInstruments.Clear();
            if (AppState.CurrentInstrumentInfo != null)
            {
                // The previous current instrument is let go first, so only the current one is
                // followed, with one handler, also when it is set as current more than once.
                if (followedInstrumentInfo != null)
                    followedInstrumentInfo.PropertyChanged -= OnAppStateOnCurrentInstrumentChanged;
                followedInstrumentInfo = AppState.CurrentInstrumentInfo;
                AppState.CurrentInstrumentInfo.PropertyChanged += OnAppStateOnCurrentInstrumentChanged;
                if (AppState.CurrentInstrumentInfo.IsInstrumentConnected)
                {
                    ConnectedInstruments.Add(AppState.CurrentInstrumentInfo);
                }
            }
        }


        /// <summary>
        /// Only ConnectionState and SupportsDataLogging changes of the current instrument are
        /// passed on, raised on this view model under the same property name; other property
        /// changes are ignored.
        /// </summary>
        private void OnAppStateOnCurrentInstrumentChanged(object sender, PropertyChangedEventArgs args)
        {
            if (args.PropertyName.Equals(nameof(CurrentInstrumentInfo.ConnectionState)) ||
                args.PropertyName.Equals(nameof(CurrentInstrumentInfo.SupportsDataLogging)))
            {
                OnPropertyChanged(args.PropertyName);
            }
        }

        /// <summary>
        /// Reads and writes go straight to AppState, so this view model keeps no copy of the
        /// current instrument.
        /// </summary>
        public InstrumentInfo CurrentInstrumentInfo
        {
            get => AppState.CurrentInstrumentInfo;
            private set => AppState.CurrentInstrumentInfo = value;
        }

        /// <summary>
        /// Static, so every instance of this view model shares the list; in this class it is only
        /// cleared or given the current instrument.
        /// </summary>
        public static ObservableCollection<InstrumentInfo> ConnectedInstruments { get; } =
            new ObservableCollection<InstrumentInfo>();

        public bool IsScanningBT
        {
            get => isScanningBT;
            set
            {
                // Setting the same value again does nothing, so the commands are refreshed only on
                // a real change.
                if (value == isScanningBT)
                {
                    return;
                }

                isScanningBT = value;
                OnPropertyChanged(nameof(IsScanningBT));

                // The scan's worker task also sets this property, so the CanExecute refresh is
                // posted to the main thread.
                Device.BeginInvokeOnMainThread(() =>
                {
                    ((Command) ScanBluetoothDevicesCommand).ChangeCanExecute();
                    ((Command) StopScanBluetoothDevicesCommand).ChangeCanExecute();
                });
            }
        }


        public ICommand ScanBluetoothDevicesCommand { get; }
        public ICommand StopScanBluetoothDevicesCommand { get; }

        private bool CanStartBluetoothScan()
        {
            return !IsScanningBT;
        }

        /// <summary>
        /// The order of checks is permissions, then no scan in progress, then location services on,
        /// then Bluetooth on. The scan runs only when all of them pass.
        /// </summary>
        public async void StartBluetoothScan()
        {
            if (!await AppState.PermissionsManager.GetBtAndLocationPermissionsAsync())
            {
                return;
            }

            if (IsScanningBT)
                return;

            // If location services are off, nothing is scanned. The user is offered the settings
            // page and the method returns either way.
            if (!DependencyService.Get<IOsSpecific>().CheckLocationServiceIsEnabled())
            {
                if (await DependencyService.Get<IMessage>()
                    .MsgBox(StringExtensions.Translate("app_name"), StringExtensions.Translate("Bt_location_permission")))
                {
                    DependencyService.Get<IOsSpecific>().OpenSettings();
                }

                return;
            }


            // Setting this disables the start command and enables the stop command at once; both
            // branches inside the callback set it back to false.
            IsScanningBT = true;

            AvailableInstruments.Clear();

            DependencyService.Get<IOsSpecific>().CheckBluetoothIsEnabledAndRun(() =>
            {
                AvailableInstruments.Clear();

                if (DependencyService.Get<IOsSpecific>().IsBluetoothIsEnabled())
                {
                    // Device enumeration runs on a worker task. Each named device is posted to the
                    // main thread, where the bound ObservableCollection is changed.
                    Task.Run(() =>
                    {
                        LOG.i("Scan Bluetooth devices");

                        foreach (var bluetoothDeviceInfo in DependencyService.Get<IOsSpecific>()
                            .ScanBluetoothDevices())
                        {
                            if (!string.IsNullOrEmpty(bluetoothDeviceInfo.Name))
                            {
                                Device.BeginInvokeOnMainThread(() =>
                                {
                                    // Uses InstrumentInfo's Equals, so a device reported more than
                                    // once is added once.
                                    if (!AvailableInstruments.Contains(bluetoothDeviceInfo))
                                    {
                                        // With BtNameFilter off, every named device is kept. With
                                        // it on, the name must contain "Trimble", "GNSS", or an R
                                        // followed by one to three digits and then a non-digit.
                                        // The match is case-sensitive. Example: "R10 X" passes,
                                        // but "R10" at the end of the name and "R1234" do not,
                                        // because no non-digit follows the R digits.
                                        if (!Settings.Instance.BtNameFilter ||
                                            (!string.IsNullOrEmpty(bluetoothDeviceInfo.Name) && 
                                             (Regex.IsMatch(bluetoothDeviceInfo.Name, ".*R[0-9]{1,3}[^0-9].*") ||
                                              Regex.IsMatch(bluetoothDeviceInfo.Name, ".*Trimble.*") ||
                                              Regex.IsMatch(bluetoothDeviceInfo.Name, ".*GNSS.*"))))
                                        {
                                            AddAvailableInstrument(bluetoothDeviceInfo);
                                        }
                                    }
                                });
                            }
                        }

                        // Reached when the enumeration returns, which can be before every posted
                        // addition has run on the main thread.
                        IsScanningBT = false;
                    });
                }
                else
                {
                    LOG.i("Request to switch Bluetooth on failed");
                    IsScanningBT = false;
                }

                // Raised right after the worker task starts, not after it ends; each device added
                // later raises its own notification in AddAvailableInstrument.
                OnPropertyChanged(nameof(AvailableInstruments));
            });
        }

        private void AddAvailableInstrument(InstrumentInfo bluetoothDeviceInfo)
        {
            AvailableInstruments.Add(bluetoothDeviceInfo);
            OnPropertyChanged(nameof(AvailableInstruments));
        }

        private bool CanStopBluetoothScan()
        {
            return IsScanningBT;
        }


        /// <summary>
        /// Only asks the platform to stop. IsScanningBT is cleared by the scan task once its
        /// enumeration returns.
        /// </summary>
        public void StopBluetoothScan()
        {
            LOG.i("Stop scan Bluetooth devices");

            if (!IsScanningBT)
            {
                return;
            }

            DependencyService.Get<IOsSpecific>().StopScanBluetoothDevices();
        }

        public ICommand ClickItemCommand => new Command(ClickItem);

        /// <summary>
        /// A tap is refused with a message while the current instrument is connected, so the user
        /// must disconnect before switching to another receiver.
        /// </summary>
        private async void ClickItem(object item)
        {
            if ((AppState.CurrentInstrumentInfo != null) && AppState.CurrentInstrumentInfo.IsInstrumentConnected)
            {
                await DependencyService.Get<IMessage>().MsgBox(StringExtensions.Translate("app_name"), StringExtensions.Translate("connected"));
                return;
            }

            // Tapping the current instrument again does nothing while AppState.CurrentInstrument
            // still reports a live connection.
            if (item != null && item.Equals(AppState.CurrentInstrumentInfo))
            {
                if ((AppState.CurrentInstrument != null) && !AppState.CurrentInstrument.IsDisconnected &&
                    AppState.CurrentInstrument.ConnectionState != ConnectionState.Disconnected)
                {
                    return;
                }
            }


            var selectedInstrumentInfo = item as InstrumentInfo;
            if (selectedInstrumentInfo == null)
            {
                return;
            }

            ConnectingPopUp(selectedInstrumentInfo);

            // The selected instrument becomes current before Connect starts, so the handlers above
            // follow it while the connection is made.
            AppState.CurrentInstrumentInfo = selectedInstrumentInfo;
            await Task.Run(() => DependencyService.Get<ReceiverManager>().Connect(selectedInstrumentInfo));
        }

        public ICommand DoubleClickItemCommand => new Command(DoubleClickItem);

        private async void DoubleClickItem(object item)
        {
            var selectedInstrumentInfo = item as InstrumentInfo;
            if (selectedInstrumentInfo == null)
            {
                return;
            }

            // The confirmation message ends with the tapped instrument's name.
            var message = string.Concat(StringExtensions.Translate("exit_con_message2"), " ", selectedInstrumentInfo.Name);

            var answer = await DependencyService.Get<IMessage>().Confirm(
                StringExtensions.Translate("exit_con_title"),
                message,
                StringExtensions.Translate("exit_dialog_yes"),
                StringExtensions.Translate("exit_dialog_no"));

            if (answer)
            {
                await ProceedDisconnect();
            }
        }

        /// <summary>
        /// Returns false when the user chooses to go to the survey page instead, and true once
        /// Disconnect has run on a worker task.
        /// </summary>
        public async Task<bool> ProceedDisconnect()
        {
            // A null SurveyManager gives null on the left, which is not equal to Empty, so the
            // survey dialog is shown then too.
            if (AppState.SurveyManager?.CurrentSurveyState != SurveyState.Empty)
            {
                var result = await DependencyService.Get<IMessage>().Confirm(
                    StringExtensions.Translate("dialog_survey_running_title"),
                    StringExtensions.Translate("dialog_survey_running_body"),
                    StringExtensions.Translate("exit_dialog_yes"),
                    StringExtensions.Translate("exit_dialog_no"));
                // Answering no still disconnects. Answering yes opens SurveyPage and keeps the
                // connection.
                if (result)
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await Application.Current.MainPage.Navigation.PushAsync(new SurveyPage());
                    });
                    return false;
                }
            }
            await Task.Run(() => { DependencyService.Get<ReceiverManager>().Disconnect(); });
            return true;
        }

        /// <summary>
        /// Given an instrument, it pushes the connecting popup. Given null, it pops any popup
        /// unless auto-connect is running and state is other than default(ConnectionState).
        /// </summary>
        public async Task ConnectingPopUp(InstrumentInfo instrumentInfo,
            ConnectionState state = ConnectionState.Connecting)
        {
            if (instrumentInfo != null)
                await RgPluginsPopupManager.PushAsync(
                    new StartingSurveyPopup(StringExtensions.Translate("connect_to_receiver"), instrumentInfo.Name));
            else if (!DependencyService.Get<ReceiverManager>().IsAutoConnectRunning ||
                     state == default(ConnectionState))
                await RgPluginsPopupManager.PopIfAny();
        }
    }
}
