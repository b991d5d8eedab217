using System;
using System.Linq;
using System.Runtime.Versioning;
using System.Threading.Tasks;
using Android.Content.PM;
using Android.OS;
using Xamarin.Essentials;
using Permission = Android.Content.PM.Permission;

namespace ElleLin
{
    public class BtAndLocationPermissions : Xamarin.Essentials.Permissions.BasePlatformPermission
    {
        /// <summary>
        /// Lists all five whatever the OS version; checking and requesting go through Permissions
        /// instead.
        /// </summary>
        public override (string androidPermission, bool isRuntime)[] RequiredPermissions => new[]
        {
            (global::Android.Manifest.Permission.AccessFineLocation, true),
            (global::Android.Manifest.Permission.Bluetooth, true),
            (global::Android.Manifest.Permission.BluetoothAdmin, true),
            (global::Android.Manifest.Permission.BluetoothScan, true),
            (global::Android.Manifest.Permission.BluetoothConnect, true),
            };

        private readonly string[] _permissionsApi31 =
        {
                global::Android.Manifest.Permission.AccessFineLocation,
                global::Android.Manifest.Permission.Bluetooth,
                global::Android.Manifest.Permission.BluetoothAdmin,
                global::Android.Manifest.Permission.BluetoothScan,
                global::Android.Manifest.Permission.BluetoothConnect
            };


        private readonly string[] _permissions =
        {
                global::Android.Manifest.Permission.AccessFineLocation,
                global::Android.Manifest.Permission.Bluetooth,
                global::Android.Manifest.Permission.BluetoothAdmin
            };

        /// <summary>
        /// Below API 31 (S) the scan and connect permissions do not exist, so only the older three
        /// are used; from S on all five.
        /// </summary>
        private string[] Permissions => Build.VERSION.SdkInt < BuildVersionCodes.S ? _permissions : _permissionsApi31;

        /// <summary>
        /// All or nothing: one missing permission makes the whole set Denied.
        /// </summary>
        public override async Task<PermissionStatus> CheckStatusAsync()
        {
            // Check if the permission is granted
            foreach (string per in Permissions)
            {
                if (DoCheck(per) != PermissionStatus.Granted)
                {
                    return PermissionStatus.Denied;
                }
            }
            LOG.d("CheckStatus BtAndLocationPermissions: granted");
            return PermissionStatus.Granted;
        }

        public override async Task<PermissionStatus> RequestAsync()
        {
            LOG.d("Request BtAndLocationPermissions");

            if (await CheckStatusAsync() == PermissionStatus.Granted)
            {
                return PermissionStatus.Granted;
            }

            // The granted count is compared against the list for this OS version: 3/3 below S, 5/5
            // from S on.
            int granted = (await DoRequest(Permissions)).GrantResults.Count(x => x == Permission.Granted);
            LOG.d("Request permissions granted: " + granted + "/" + Permissions.Length);
            if (granted == Permissions.Length)
                return PermissionStatus.Granted;
            else
                return PermissionStatus.Denied;
        }
    }
}
