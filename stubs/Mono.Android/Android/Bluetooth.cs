// Stand-in for Android.Bluetooth of Mono.Android: the adapter, discovery and sockets, played from the
// ELLELIN_BT_DEVICES file (one "name;address" a line: the devices in range).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Content;

namespace Android.Bluetooth
{
    /// <summary>
    /// Enable switches Bluetooth on at once and always returns true, whereas on Android it only
    /// starts enabling in the background.
    /// </summary>
    public class BluetoothAdapter : Java.Lang.Object
    {
        public const string ActionDiscoveryFinished = "android.bluetooth.adapter.action.DISCOVERY_FINISHED";

        static readonly BluetoothAdapter Adapter = new BluetoothAdapter();
        int _discovery;

        public static BluetoothAdapter DefaultAdapter => Adapter;

        public bool IsEnabled => Host.BluetoothEnabled;

        bool _discovering;

        public bool Enable()
        {
            Host.BluetoothEnabled = true;
            return true;
        }

        /// <summary>
        /// On a background thread: each device of the devices file as ActionFound, then
        /// ActionDiscoveryFinished, to the registered receivers. False (and nothing sent) while off.
        /// </summary>
        public bool StartDiscovery()
        {
            if (!IsEnabled)
                return false;
            int id = Interlocked.Increment(ref _discovery);
            _discovering = true;
            Host.BeginBusy();
            var thread = new Thread(() =>
            {
                try
                {
                    foreach (var device in ListedDevices())
                    {
                        Thread.Sleep(100);
                        if (id != _discovery)
                            return;
                        var found = new Intent(BluetoothDevice.ActionFound);
                        found.PutExtra(BluetoothDevice.ExtraDevice, device);
                        Host.Broadcast(found);
                    }
                    Thread.Sleep(100);
                    if (id == _discovery)
                        Finish();
                }
                finally
                {
                    Host.EndBusy();
                }
            }) { IsBackground = true, Name = "bt-discovery" };
            thread.Start();
            return true;
        }

        public bool CancelDiscovery()
        {
            Interlocked.Increment(ref _discovery);
            if (_discovering)
                Finish();
            return true;
        }

        void Finish()
        {
            _discovering = false;
            Host.Broadcast(new Intent(ActionDiscoveryFinished));
        }

        /// <summary>
        /// Any string is accepted with no address check, where Android throws
        /// IllegalArgumentException for an invalid one. The device returned always has a null Name,
        /// even if the devices file gives it one.
        /// </summary>
        public BluetoothDevice GetRemoteDevice(string address) => new BluetoothDevice(null, address);

        internal static List<BluetoothDevice> ListedDevices()
        {
            var path = Host.Setting("ELLELIN_BT_DEVICES");
            var list = new List<BluetoothDevice>();
            if (!File.Exists(path))
                return list;
            foreach (var line in File.ReadAllLines(path))
            {
                var parts = line.Split(';');
                if (parts.Length >= 2 && parts[1].Trim() != "")
                    list.Add(new BluetoothDevice(parts[0].Trim(), parts[1].Trim()));
            }
            return list;
        }

        internal static bool IsListed(string address) =>
            ListedDevices().Any(d => string.Equals(d.Address, address, StringComparison.OrdinalIgnoreCase));

        internal static void Reset()
        {
            Interlocked.Increment(ref Adapter._discovery);
            Adapter._discovering = false;
        }
    }

    public class BluetoothDevice : Java.Lang.Object
    {
        public const string ActionFound = "android.bluetooth.device.action.FOUND";
        public const string ExtraDevice = "android.bluetooth.device.extra.DEVICE";

        internal BluetoothDevice(string name, string address)
        {
            Name = name;
            Address = address;
        }

        public string Name { get; }

        public string Address { get; }

        /// <summary>
        /// The uuid is ignored: the socket is never tied to a service record.
        /// </summary>
        public BluetoothSocket CreateRfcommSocketToServiceRecord(Java.Util.UUID uuid) => new BluetoothSocket(this);
    }

    public class BluetoothSocket : Java.Lang.Object
    {
        bool _connected;
        int _generation;

        internal BluetoothSocket(BluetoothDevice device)
        {
            RemoteDevice = device;
        }

        public BluetoothDevice RemoteDevice { get; }

        /// <summary>
        /// Connected while the device is still listed in the devices file (in range). A socket of an app from
        /// an earlier host start keeps its state: that app is gone and must not see the next one's devices.
        /// </summary>
        public bool IsConnected => _connected &&
            (_generation != Host.Generation || (Host.BluetoothEnabled && BluetoothAdapter.IsListed(RemoteDevice.Address)));

        public void Connect()
        {
            if (!Host.BluetoothEnabled || !BluetoothAdapter.IsListed(RemoteDevice.Address))
                throw new Java.IO.IOException("read failed, socket might closed or timeout: " + RemoteDevice.Address);
            _connected = true;
            _generation = Host.Generation;
        }

        public void Close()
        {
            _connected = false;
        }
    }
}

namespace Android.Locations
{
    public class LocationManager : Java.Lang.Object
    {
        public const string GpsProvider = "gps";

        /// <summary>
        /// The provider argument is ignored: every provider reports the host's single location
        /// switch.
        /// </summary>
        public bool IsProviderEnabled(string provider) => Host.LocationEnabled;
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        public const string ActionLocationSourceSettings = "android.settings.LOCATION_SOURCE_SETTINGS";
    }
}

namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
            public const string AccessNetworkState = "android.permission.ACCESS_NETWORK_STATE";
            public const string Bluetooth = "android.permission.BLUETOOTH";
            public const string BluetoothAdmin = "android.permission.BLUETOOTH_ADMIN";
            public const string BluetoothConnect = "android.permission.BLUETOOTH_CONNECT";
            public const string BluetoothScan = "android.permission.BLUETOOTH_SCAN";
            public const string Internet = "android.permission.INTERNET";
            public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
        }
    }
}

namespace Android.Widget
{
    public enum ToastLength
    {
        Short = 0,
        Long = 1,
    }

    public class Toast : Java.Lang.Object
    {
        readonly string _text;

        Toast(string text)
        {
            _text = text;
        }

        /// <summary>
        /// The context and duration are ignored. Show only records a notice and displays nothing.
        /// </summary>
        public static Toast MakeText(Android.Content.Context context, string text, ToastLength duration) => new Toast(text);

        public void Show() => Host.AddNotice("toast: " + _text);
    }
}
