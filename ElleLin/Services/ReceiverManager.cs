/*
 * Creates the SSI driver manager, loads the receiver driver, connects a Bluetooth receiver, and
 * mirrors its connection state and battery into AppState. Initialize must run first. Connect then
 * loads the driver through the cached LoadDriver, builds an Instrument and connects on a worker
 * task, and a callback reports the result. A failed connect while auto-reconnect is active sets
 * AutoReconnectState to ConnectionFailed, whose setter waits and calls Connect again, so retries
 * chain until the cancel flag is set. The thread started by Reconnect only polls until the current
 * instrument is connected or the loop is cancelled, and the property-changed handler cancels it
 * once the connection is up.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using ElleLin.Models;
using Trimble.Ssi;
using Trimble.Ssi.Connection;
using Trimble.Ssi.DriverManagement;
using Xamarin.Forms;
using System.ComponentModel;



namespace ElleLin.Services
{
    /// <summary>
    /// Wrapper/Service for TPSDK creation, initialization & handling of connection stuff
    /// </summary>
    class ReceiverManager
    {
        /// <summary>
        /// ConnectionStates
        /// </summary>
        public enum AutoConnectStates
        {
            /// <summary>
            /// None means idle or cancelled. Start and ConnectionFailed make the AutoReconnectState
            /// setter call Connect; Connected does not.
            /// </summary>
            None,
            Start,
            Connected,
            ConnectionFailed
        }

        /// <summary>
        /// time to wait after a connect attempt failed
        /// </summary>
        private const int LoadTimeout = 3000;

        /// <summary>
        /// Poll interval, in milliseconds, of the AutoReconnect loop.
        /// </summary>
        private const int AutoConnectWait = 1000;

        /// <summary>
        /// Volatile because the polling thread reads it while UI and callback threads write it. It
        /// starts true, so no retry chain runs until Reconnect clears it.
        /// </summary>
        private volatile bool _isAutoConnectCancelled = true;
        private Thread _autoreconnectThread;

        private bool _isAutoConnectNotified;
        private bool _isBtDisconnectNotified;

        /// <summary>
        /// True while the thread runs or sleeps between polls. A null thread gives false, because
        /// both null-conditional comparisons are false.
        /// </summary>
        public bool IsAutoConnectRunning =>
            _autoreconnectThread?.ThreadState == ThreadState.Running ||
            _autoreconnectThread?.ThreadState == ThreadState.WaitSleepJoin;

        /// <summary>
        /// Set true when a ConnectionLost is handled, and reset by Initialize and on reaching
        /// Connected. The setter ignores unchanged values.
        /// </summary>
        public bool IsBTDisconnectNotified
        {
            get => _isBtDisconnectNotified;
            set
            {
                if (value == _isBtDisconnectNotified)
                {
                    return;
                }

                _isBtDisconnectNotified = value;
            }
        }

        /// <summary>
        /// Cleared by Reconnect each time it starts a new auto-connect thread.
        /// </summary>
        public bool IsAutoConnectNotified
        {
            get => _isAutoConnectNotified;

            set
            {
                if (value == _isAutoConnectNotified)
                {
                    return;
                }

                _isAutoConnectNotified = value;
            }
        }

        /// <summary>
        /// Initialize SSI stuff...
        /// </summary>
        public void Initialize(Android.Content.Context appContext)
        {
            UpdateLogSetting();

            // Connect refuses to run until this manager exists, which isInitialized then marks.
            // The log path was applied just before from the current setting.
            driverManager = new DriverManager(LicensingMode.FullLicense, "<LICENSING-APPLICATION-ID>", appContext);

            _autoreconnectThread = null;
            isInitialized = true;
            IsBTDisconnectNotified = false;
        }

        public void StopAutoConnectThread()
        {
            _isAutoConnectCancelled = true;
            // Join blocks the caller until the polling loop sees the flag, up to about one
            // AutoConnectWait period. It does nothing if no thread was created.
            _autoreconnectThread?.Join();

            // Disconnect checks the current instrument and its state itself, so this only skips it
            // when no receiver was chosen.
            if (AppState.CurrentInstrumentInfo != null)
            {
                Disconnect();
            }

        }

        #region Driver and Socket creation

        /// <summary>
        /// Keyed by the assembly name and filled only when a driver arrives, so a failed load is
        /// attempted again on the next call.
        /// </summary>
        private readonly Dictionary<string, IDriver> loadedDrivers = new Dictionary<string, IDriver>();

        private Task<IDriver> LoadDriver(string driverAssemblyPath)
        {
            if (!loadedDrivers.ContainsKey(driverAssemblyPath))
            {
                var driverAssembly = Assembly.Load(driverAssemblyPath);
                var tcs = new TaskCompletionSource<IDriver>();
                // Declared null first so each lambda can unsubscribe both handlers from inside
                // itself.
                EventHandler<NewDriverEventArgs> newDriverHandler = null;
                EventHandler<Exception> licenseExceptionHandler = null;
                newDriverHandler = (sender, args) =>
                {
                    loadedDrivers.Add(driverAssemblyPath, args.Driver);
                    driverManager.NewDriver -= newDriverHandler;
                    driverManager.LicenseException -= licenseExceptionHandler;
                    tcs.SetResult(args.Driver);
                };
                licenseExceptionHandler = (sender, exception) =>
                {
                    driverManager.NewDriver -= newDriverHandler;
                    driverManager.LicenseException -= licenseExceptionHandler;
                    tcs.SetException(exception);
                };
                // Subscribing before registering means a NewDriver or LicenseException raised
                // during RegisterDriverAssembly still completes the task.
                driverManager.NewDriver += newDriverHandler;
                driverManager.LicenseException += licenseExceptionHandler;
                try
                {
                    driverManager.RegisterDriverAssembly(driverAssembly);
                }
                catch (Exception exception)
                {
                    // A synchronous registration failure removes the handlers and faults the task,
                    // so the await in CreateNewInstrument throws into its catch.
                    driverManager.NewDriver -= newDriverHandler;
                    driverManager.LicenseException -= licenseExceptionHandler;
                    tcs.SetException(exception);
                }
                return tcs.Task;
            }
            // Later calls reuse the cached driver without loading the assembly again.
            return Task.FromResult(loadedDrivers[driverAssemblyPath]);
        }




        private async Task<Instrument> CreateNewInstrument(string driverAssembly)
        {
            // Refresh the log settings to keep it switchable at runtime
            UpdateLogSetting();
            // This Prepare and the Finalize in the finally block always run as a pair, whether
            // creation succeeds or throws.
            _ = Instrument.syncArtefact.PrepareAsyncMethod("Create Instrument", driverAssembly);

            try
            {
                var driver = await LoadDriver(driverAssembly);

                var sensor = driver.CreateSensor();
                return new Instrument(driver.Information.DisplayName, sensor);
            }
            catch (Exception ex)
            {
                LOG.e(nameof(CreateNewInstrument), ex);
                // A thread abort returns null quietly, while any other failure also shows the
                // internal error alert. Both leave the caller with null.
                if (ex is ThreadAbortException)
                {
                    return null;
                }

                DependencyService.Get<IMessage>().ShortAlert("internal_error", true);

                return null;
            }
            finally
            {
                _ = Instrument.syncArtefact.FinalizeAsyncMethod("Create Instrument", null);
            }

        }

        #endregion Driver and Socket creation

        #region Connect Instrument

        /// <summary>
        /// Set only by Initialize. Volatile because Connect may run from the auto-connect thread.
        /// </summary>
        private volatile bool isInitialized;
        private DriverManager driverManager;

        /// <summary>
        /// Main connect routine..
        /// </summary>
        /// <exception cref="InvalidOperationException"></exception>
        public async void Connect(InstrumentInfo instrumentInfo)
        {
            // Connect is async void, so this exception goes to the synchronization context rather
            // than to an awaiting caller.
            if (!isInitialized)
            {
                throw new InvalidOperationException("Class not initialized");
            }

            // A null result means creation already failed and has been reported, so there is
            // nothing to connect; the receiver stays disconnected, which closes the connecting popup.
            var instrument = await CreateNewInstrument("Trimble.Ssi.Driver.CarpoBased.Driver.RSeries.Android");
            if (instrument == null)
            {
                instrumentInfo.ConnectionState = ConnectionState.Disconnected;
                return;
            }

            // Only the new instrument stays subscribed, so events from the previous instrument no
            // longer update CurrentInstrumentInfo.
            if (AppState.CurrentInstrument != null)
            {
                AppState.CurrentInstrument.PropertyChanged -= InstrumentOnPropertyChanged;
            }

            instrument.PropertyChanged += InstrumentOnPropertyChanged;

            // Default to the Bluetooth connection type
            var parameters = instrument.GetConnectionParameters(ConnectionType.Bluetooth).ToArray();

            // First throws if the driver offers no Bluetooth socket settings. The communicator
            // built from the saved connection data is set on that element, which is inside the
            // array passed to Connect.
            var btConnectionParameter = parameters.OfType<IConnectionParameterBluetoothSocketSettings>()
                .First();
            btConnectionParameter.Communicator = DependencyService.Get<IOsSpecific>().GetBluetoothCommunicator(instrumentInfo.ConnectionData);


            // Doing Connect in a separate task so that we don't block any Forms threads if this is called from there
            await Task.Run(() =>
           {

               // The callback reports the outcome. The instrument becomes CurrentInstrument only
               // after a successful connect.
               instrument.Connect(ConnectionType.Bluetooth, parameters, (bool connected) =>
       {

           if (connected)
           {
               AppState.CurrentInstrument = instrument;

               // Results arrive through the two callbacks at the end of the class, which store the
               // memory size and the firmware-update hint.
               instrument.GetSensorProperties(UpdateInstrumentInfoCallbackString, UpdateInstrumentInfoCallbackBool);

               AddToRecentInstrumentsList(instrumentInfo);
               AutoReconnectState = AutoConnectStates.Connected;
           }
           else
           {
               // A receiver that connected but cannot log data is disconnected with a message,
               // instead of being treated as a failed attempt.
               if (instrument.IsConnected && !instrument.SupportsDataLogging)
               {
                   LOG.e("Instrument not supported: " + instrumentInfo.Name);
                   instrument.Disconnect();
                   _ = DependencyService.Get<IMessage>().MsgBox(instrumentInfo.Name, "hardware_not_supporting_catalyst".Translate());
               }
               else
               {
                   // After disposal and the optional message, the state becomes None when
                   // cancelled or ConnectionFailed otherwise. ConnectionFailed sleeps LoadTimeout
                   // on this callback's thread and then starts a new Connect.
                   instrument.Dispose();
                   // During auto-reconnect the failure is silent, so repeated retries do not stack
                   // message boxes.
                   if (!IsAutoConnectRunning)
                   {
                       _ = DependencyService.Get<IMessage>().MsgBox("connect_to_receiver".Translate(), "unable_to_connect".Translate() + " " + instrumentInfo.Name);
                       LOG.i("unable_to_connect: " + instrumentInfo.Name);
                   }

                   // _isAutoConnectCancelled = true stops the backgroud reconnect task...

                   AutoReconnectState = _isAutoConnectCancelled ? AutoConnectStates.None : AutoConnectStates.ConnectionFailed;
               }

               // The failed instrument is not the current one: its later states are not the current info's.
               instrument.PropertyChanged -= InstrumentOnPropertyChanged;
           }
       });

           });
        }

        private AutoConnectStates _autoConnectState;

        /// <summary>
        /// State machine...
        /// </summary>
        public AutoConnectStates AutoReconnectState
        {
            get => _autoConnectState;

            set
            {
                _autoConnectState = value;
                // The setter has side effects. ConnectionFailed blocks the calling thread for
                // LoadTimeout (3000 ms), then both it and Start call Connect with
                // CurrentInstrumentInfo. None and Connected only store the value.
                if (value == AutoConnectStates.ConnectionFailed)
                {
                    Thread.Sleep(LoadTimeout);
                }

                if (value == AutoConnectStates.Start ||
                    value == AutoConnectStates.ConnectionFailed)
                {
                    Connect(AppState.CurrentInstrumentInfo);
                }
            }
        }


        /// <summary>
        /// starts the autoconnect thread
        /// </summary>
        private void AutoReconnect()
        {
            // Connect is async void, so this returns at Connect's first await, and the loop below
            // runs alongside the attempt and its retries.
            AutoReconnectState = AutoConnectStates.Start;
            try
            {
                // Every AutoConnectWait (1000 ms) the loop checks for a connected instrument or
                // the cancel flag. Example: a receiver back after 4.5 s ends the loop at the check
                // after the fifth sleep.
                do
                {
                    Thread.Sleep(AutoConnectWait);
                } while (!AppState.CurrentInstrument.IsConnected && !_isAutoConnectCancelled);

                LOG.i("AutoReconnect finished");
            }
            catch (SsiException sExc)
            {
                // Any exception is logged and ends the thread. The cancel flag is left unchanged
                // here.
                LOG.e(sExc.Message, sExc);
            }
            catch (Exception exc)
            {
                LOG.e(exc.Message, exc);
            }
        }

        public void Reconnect()
        {
            // The field is nulled when a connection succeeds, so each reconnect cycle builds a
            // fresh Thread; a Thread object can be started only once.
            if (_autoreconnectThread == null)
            {
                _autoreconnectThread = new Thread(AutoReconnect);
            }

            //don't start the thread again if it is already running...
            if (_autoreconnectThread.IsAlive)
            {
                return;
            }

            // The flags are reset before Start, so the loop's first check sees the new cancel
            // value.
            IsAutoConnectNotified = false;
            _isAutoConnectCancelled = false;
            _autoreconnectThread.Start();
        }

        #endregion Connect Instrument

        #region Disconnect Instrument
        /// <summary>
        /// Disconnect from instrument
        /// This immediately set the UI to be in the disconnect state.
        /// After the connection has been closed, the event handler will update the UI
        /// </summary>
        public async void Disconnect()
        {
            // Works on the current instrument rather than on an event sender, and does nothing
            // when there is none.
            Instrument instrument = AppState.CurrentInstrument;
            // Check if we are already in the process of disconnect..
            // There exists periods of time than the instrument is still disconnecting but the
            // UI has been updated to reflect we are not connected
            // In this case we can not start the disconnect process again
            if (instrument != null)
            {
                switch (instrument .ConnectionState)
                {
                    // States already closed or in transition are left alone, so a second
                    // disconnect is not started.
                    case ConnectionState.Disconnected:
                    case ConnectionState.Connecting:
                    case ConnectionState.Disconnecting:
                        break;

                    case ConnectionState.Connected:
                        // Runs on a worker task. The resulting ConnectionState change reaches
                        // InstrumentOnPropertyChanged, which updates the UI.
                        await Task.Run(() =>  instrument.Disconnect());
                        break;

                    case ConnectionState.ConnectionLost:
                        // With no thread yet, each null-conditional check yields null, which
                        // differs from every state, so Reconnect runs and creates a thread. A
                        // thread that has finished is not restarted here.
                        IsBTDisconnectNotified = true;

                        if (_autoreconnectThread?.ThreadState != ThreadState.Stopped &&
                            _autoreconnectThread?.ThreadState != ThreadState.StopRequested &&
                            _autoreconnectThread?.ThreadState != ThreadState.Aborted)
                        {
                            //going to be a problem to have different connection types
                            Reconnect();
                        }
                        break;

                    default:
                        // Any enum value not listed above throws.
                        throw new ArgumentOutOfRangeException();
                }
            }

        }

        private void InstrumentOnPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (args.PropertyName == "ConnectionState")
            {
                if (AppState.CurrentInstrumentInfo != null)
                {
                    // A lost connection waits 2000 ms on the raising thread, then calls
                    // Disconnect, whose ConnectionLost branch starts auto-reconnect. The lost
                    // state is still copied to the info afterwards.
                    if (AppState.CurrentInstrument != null && ((Instrument)sender).ConnectionState == ConnectionState.ConnectionLost)
                    {
                        System.Threading.Thread.Sleep(2000);
                        Disconnect();
                    }

                    // Copying the sender's state keeps the InstrumentInfo shown by the UI in step
                    // with the driver.
                    AppState.CurrentInstrumentInfo.ConnectionState = ((Instrument)sender).ConnectionState;

                    if (AppState.CurrentInstrumentInfo.ConnectionState == ConnectionState.Connected)
                    {
                            AppState.CurrentInstrumentInfo?.UpdateBatteryInfo();

                        IsBTDisconnectNotified = false;
                        // Reaching Connected ends the polling loop and drops the thread reference,
                        // so the next Reconnect starts a new thread.
                        _isAutoConnectCancelled = true;
                        _autoreconnectThread = null;
                    }
                }
            }
            else if (args.PropertyName == "BatteryLevel" || args.PropertyName == "BatteryChargingState")
            {
                // Either battery property refreshes the shown info; a null info is skipped.
                LOG.d("Battery Level from: " + args.PropertyName);
                AppState.CurrentInstrumentInfo?.UpdateBatteryInfo();
            }

        }
        #endregion Disconnect Instrument

        #region LogHandling
        /// <summary>
        /// Enables or disables the TPSDK logging
        /// </summary>
        protected void UpdateLogSetting()
        {
            // The setting is read on every call, so Initialize and each instrument creation pick
            // up a change. When the setting is off, the path is cleared.
            if (Settings.Instance.TpsdkLogging)
            {
                DriverManagerBase.DriverLogFilePath = GetTpsdkLogFilePath();
            }
            else
            {
                DriverManagerBase.DriverLogFilePath = string.Empty;
            }
        }

        /// <summary>
        /// Returns the location where the tpsdk log file(s) are stored
        /// </summary>
        /// <returns></returns>
        public string GetTpsdkLogFilePath()
        {
            string dir = Path.Combine(DependencyService.Get<IOsSpecific>().StorageLocation, "TPSDKLogs");
            // CreateDirectory does nothing when the folder already exists, so callers can list the
            // returned folder without checking.
            Directory.CreateDirectory(dir);
            return dir;
        }

        #endregion

        private void AddToRecentInstrumentsList(InstrumentInfo instrumentInfo)
        {
            // Remove relies on InstrumentInfo equality: an earlier entry for the same receiver is
            // replaced by this one, so the list shows it connected and newest first.
            AppState.RecentInstruments.Remove(instrumentInfo);
            AppState.RecentInstruments.Add(instrumentInfo);

            // Caps the list at ten. Example: with ten entries, a new receiver makes eleven, and
            // the entry with the oldest LastConnectedDateTime is removed.
            while (AppState.RecentInstruments.Count > 10)
            {
                AppState.RecentInstruments.Remove(AppState.RecentInstruments.OrderBy(x => x.LastConnectedDateTime).First());
            }

        }

        private void UpdateInstrumentInfoCallbackString(string key, string value, Instrument instrument)
        {
            LOG.i("Instrument " + key + ": " + value);
            // Only InstalledMemory is stored; other keys are just logged.
            if (key.Equals("InstalledMemory") && instrument != null)
            {
                instrument.InstalledMemory = value;
            }
        }

        private void UpdateInstrumentInfoCallbackBool(string key, bool value, Instrument instrument)
        {
            LOG.i("Instrument " + key + ": " + value);
            // Only FirmwareUpdateRecommended is stored on the instrument; other keys are just
            // logged.
            if (key.Equals("FirmwareUpdateRecommended"))
            {
                instrument.IsFirmwareUpdateRecommended = value;
            }
        }
    }

}
