/*
 * Android side of the platform interface. It reports the app, OS and device names and the storage
 * path, checks and switches on Bluetooth and GPS, scans for nearby Bluetooth devices, and creates
 * an RFCOMM serial socket to a receiver. Scanning works as a producer and consumer: a broadcast
 * receiver registered for the found and finished events fills a blocking collection, and the scan
 * enumerator drains it. The caller's loop therefore waits between devices and ends when the
 * finished broadcast arrives.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Android.App;
using Android.Bluetooth;
using Android.Content;
using Android.Locations;
using ElleLin.Models;
using Trimble.Ssi.Connection;
using Xamarin.Forms;

namespace ElleLin
{
    /// <summary>
    /// IOsSpecific on Android: versions, storage, Bluetooth and location.
    /// </summary>
    public class OsSpecific : IOsSpecific
    {
        /// <summary>
        /// The standard Serial Port Profile UUID, which the RFCOMM socket requests from the device.
        /// </summary>
        private static readonly Java.Util.UUID SerialPortUuid = Java.Util.UUID.FromString("00001101-0000-1000-8000-00805F9B34FB");
        private readonly Context context;
        private readonly AndroidHardwareInfo hardwareInfo = new AndroidHardwareInfo();
        /// <summary>
        /// Each scan replaces this, so only the receiver of the latest scan is held.
        /// </summary>
        private DiscoveryReceiver discovery;

        public OsSpecific(Context context)
        {
            this.context = context;
        }

        /// <summary>
        /// ToString(3) keeps the first three version fields and drops the revision.
        /// </summary>
        public string AppVersion => typeof(App).Assembly.GetName().Version.ToString(3);

        public string OSVersion => "Android " + hardwareInfo.OsVersion;

        public string DeviceName => hardwareInfo.Manufacturer + " " + hardwareInfo.Model;

        public string StorageLocation => Android.OS.Environment.ExternalStorageDirectory.AbsolutePath;

        private static BluetoothAdapter Adapter => BluetoothAdapter.DefaultAdapter;

        public bool CheckBluetoothIsEnabled(bool ask)
        {
            // Adapter.Enable only begins switching the radio on and does not wait, so the value
            // read afterwards can still be false right after asking.
            if (!Adapter.IsEnabled && ask)
            {
                EnableBluetooth();
            }

            return Adapter.IsEnabled;
        }

        /// <summary>
        /// Offers to switch Bluetooth on when it is off, then runs the action on the main thread
        /// either way; the action checks IsBluetoothIsEnabled itself.
        /// </summary>
        public async void CheckBluetoothIsEnabledAndRun(Action action)
        {
            // The dialog appears only while Bluetooth is off. With Bluetooth already on, the
            // action is simply posted.
            if (!Adapter.IsEnabled &&
                await DependencyService.Get<IMessage>().Confirm("btTurnOnTitle".Translate(), "btTurnOnBody".Translate(),
                    "exit_dialog_ok".Translate(), "exit_dialog_no".Translate()))
            {
                EnableBluetooth();
            }

            Device.BeginInvokeOnMainThread(action);
        }

        public bool IsBluetoothIsEnabled() => Adapter.IsEnabled;

        public void EnableBluetooth()
        {
            Adapter.Enable();
        }

        /// <summary>
        /// Yields the devices that discovery finds until it finishes or is stopped.
        /// </summary>
        public IEnumerable<InstrumentInfo> ScanBluetoothDevices()
        {
            var found = new BlockingCollection<InstrumentInfo>();
            discovery = new DiscoveryReceiver(found);
            var filter = new IntentFilter(BluetoothDevice.ActionFound);
            filter.AddAction(BluetoothAdapter.ActionDiscoveryFinished);
            // Registered before discovery starts, so that no found broadcast is missed.
            context.RegisterReceiver(discovery, filter);
            try
            {
                // If discovery does not start, the enumeration ends empty, and the finally block
                // still unregisters the receiver.
                if (!Adapter.StartDiscovery())
                {
                    yield break;
                }

                // GetConsumingEnumerable blocks until a device arrives or CompleteAdding is
                // called. The scan must therefore be enumerated off the main thread, where the
                // broadcasts that fill the collection are delivered.
                foreach (var device in found.GetConsumingEnumerable())
                {
                    yield return device;
                }
            }
            finally
            {
                // Runs when the enumeration ends, and also when a caller stops early and disposes
                // the enumerator, as foreach does.
                context.UnregisterReceiver(discovery);
            }
        }

        public void StopScanBluetoothDevices()
        {
            Adapter.CancelDiscovery();
        }

        public bool CheckLocationServiceIsEnabled()
        {
            var manager = (LocationManager)context.GetSystemService(Context.LocationService);
            // Only the GPS provider counts; network location alone gives false.
            return manager.IsProviderEnabled(LocationManager.GpsProvider);
        }

        public void OpenSettings()
        {
            var intent = new Intent(Android.Provider.Settings.ActionLocationSourceSettings);
            intent.AddFlags(ActivityFlags.NewTask);
            context.StartActivity(intent);
        }

        public ICommunicator GetBluetoothCommunicator(string address)
        {
            var device = Adapter.GetRemoteDevice(address);
            // The socket is only created here; it is not yet connected.
            return new BluetoothCommunicator(device.CreateRfcommSocketToServiceRecord(SerialPortUuid));
        }

        private class DiscoveryReceiver : BroadcastReceiver
        {
            private readonly BlockingCollection<InstrumentInfo> found;

            public DiscoveryReceiver(BlockingCollection<InstrumentInfo> found)
            {
                this.found = found;
            }

            public override void OnReceive(Context context, Intent intent)
            {
                if (intent.Action == BluetoothDevice.ActionFound)
                {
                    var device = (BluetoothDevice)intent.GetParcelableExtra(BluetoothDevice.ExtraDevice);
                    // Name can be null for a device that reported none, and a device can be
                    // reported more than once. The address-based equality of InstrumentInfo lets
                    // such repeats count as one.
                    found.Add(new InstrumentInfo { Name = device.Name, ConnectionData = device.Address });
                }
                else if (intent.Action == BluetoothAdapter.ActionDiscoveryFinished)
                {
                    // Completing the collection ends the consuming loop in ScanBluetoothDevices.
                    found.CompleteAdding();
                }
            }
        }
    }
}
