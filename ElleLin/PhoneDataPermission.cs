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
    public class PhoneDataPermission : Xamarin.Essentials.Permissions.BasePlatformPermission
    {
        /// <summary>
        /// Keep this list the same as _permissions, which the check and request actually use.
        /// </summary>
        public override (string androidPermission, bool isRuntime)[] RequiredPermissions => new[]
        {
            (global::Android.Manifest.Permission.Internet, true),
            (global::Android.Manifest.Permission.AccessNetworkState, true),
            (global::Android.Manifest.Permission.WriteExternalStorage, true),
            (global::Android.Manifest.Permission.ReadExternalStorage, true),
        };

        private readonly string[] _permissions =
        {
                global::Android.Manifest.Permission.Internet,
                global::Android.Manifest.Permission.AccessNetworkState,
                global::Android.Manifest.Permission.WriteExternalStorage,
                global::Android.Manifest.Permission.ReadExternalStorage
            };

        /// <summary>
        /// All or nothing: the first permission that is not granted makes the whole set Denied.
        /// </summary>
        public override async Task<PermissionStatus> CheckStatusAsync()
        {
            // Check if the permission is granted
            foreach (string per in _permissions)
            {
                if (DoCheck(per) != PermissionStatus.Granted)
                {
                    return PermissionStatus.Denied;
                }
            }
            LOG.d("CheckStatus  PhoneDataPermission: granted");
            return PermissionStatus.Granted;
        }

        public override async Task<PermissionStatus> RequestAsync()
        {
            LOG.d("Request PhoneDataPermission");

            // Skips the system dialog when every permission is already held.
            if (await CheckStatusAsync() == PermissionStatus.Granted)
            {
                return PermissionStatus.Granted;
            }

            // Granted only when every result comes back granted, e.g. 3/4 still returns Denied.
            int granted = (await DoRequest(_permissions)).GrantResults.Count(x => x == Permission.Granted);
            LOG.d("Request PhoneDataPermission granted: " + granted + "/" + _permissions.Length);
            if (granted == _permissions.Length)
                return PermissionStatus.Granted;
            else
                return PermissionStatus.Denied;
        }
    }
}
