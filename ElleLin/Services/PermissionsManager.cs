/*
 * Wraps the Xamarin.Essentials requests for the Bluetooth-and-location set and for phone data
 * storage. Each result becomes true only when Granted, so denied, restricted or unknown all give
 * false.
 */
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace ElleLin.Services
{
    /// <summary>
    /// Asks for the Android permissions the app needs.
    /// </summary>
    public class PermissionsManager
    {
        public async Task<bool> GetBtAndLocationPermissionsAsync()
        {
            return await Permissions.RequestAsync<BtAndLocationPermissions>() == PermissionStatus.Granted;
        }

        public async Task<bool> GetPhoneDataPermissionAsync()
        {
            return await Permissions.RequestAsync<PhoneDataPermission>() == PermissionStatus.Granted;
        }
    }
}
