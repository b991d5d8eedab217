// Stand-in for the Android part of Xamarin.Essentials that the app calls: permissions and the share sheet.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;

namespace Xamarin.Essentials
{
    public enum PermissionStatus
    {
        Denied,
        Granted,
    }

    public static class Permissions
    {
        public static Task<PermissionStatus> RequestAsync<T>() where T : BasePlatformPermission, new() => new T().RequestAsync();

        public class RequestResult
        {
            public Permission[] GrantResults { get; set; }
        }

        /// <summary>The app's permissions override all of it; they check and ask through DoCheck and DoRequest.</summary>
        public abstract class BasePlatformPermission
        {
            public abstract (string androidPermission, bool isRuntime)[] RequiredPermissions { get; }

            public abstract Task<PermissionStatus> CheckStatusAsync();

            public abstract Task<PermissionStatus> RequestAsync();

            protected PermissionStatus DoCheck(string androidPermission) =>
                PermissionHost.IsGranted(androidPermission) ? PermissionStatus.Granted : PermissionStatus.Denied;

            protected Task<RequestResult> DoRequest(string[] permissions) => Task.FromResult(PermissionHost.Request(permissions));
        }
    }

    /// <summary>
    /// Android's answer to permission requests: the permissions that the app's AndroidManifest.xml
    /// declares are granted (normal ones at install, dangerous ones when asked; remembered in
    /// ELLELIN_DATA/granted_permissions.txt), others denied.
    /// </summary>
    static class PermissionHost
    {
        static readonly string[] Normal =
        {
            Android.Manifest.Permission.Internet, Android.Manifest.Permission.AccessNetworkState,
            Android.Manifest.Permission.Bluetooth, Android.Manifest.Permission.BluetoothAdmin,
        };

        static string GrantedFile => Path.Combine(Host.Setting("ELLELIN_DATA"), "granted_permissions.txt");

        static HashSet<string> Granted() =>
            File.Exists(GrantedFile) ? new HashSet<string>(File.ReadAllLines(GrantedFile)) : new HashSet<string>();

        public static bool IsGranted(string permission) =>
            Declared().Contains(permission) && (Normal.Contains(permission) || Granted().Contains(permission));

        public static Permissions.RequestResult Request(string[] permissions)
        {
            Host.AddNotice("permission request: " + string.Join(", ", permissions.Select(p => p.Substring(p.LastIndexOf('.') + 1))));
            var declared = Declared();
            var granted = Granted();
            foreach (var p in permissions.Where(declared.Contains))
                granted.Add(p);
            Directory.CreateDirectory(Path.GetDirectoryName(GrantedFile));
            File.WriteAllLines(GrantedFile, granted);
            return new Permissions.RequestResult
            {
                GrantResults = permissions.Select(p => declared.Contains(p) ? Permission.Granted : Permission.Denied).ToArray(),
            };
        }

        /// <summary>The uses-permission names of the app's Properties/AndroidManifest.xml (copied next to the app).</summary>
        static HashSet<string> Declared()
        {
            var text = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Properties", "AndroidManifest.xml"));
            return new HashSet<string>(Regex.Matches(text, @"<uses-permission[^>]*android:name=""([^""]+)""").Select(m => m.Groups[1].Value));
        }
    }

    public class ShareFile
    {
        public ShareFile(string fullPath)
        {
            FullPath = fullPath;
        }

        public string FullPath { get; }
    }

    public class ShareMultipleFilesRequest
    {
        public string Title { get; set; }

        public List<ShareFile> Files { get; set; }
    }

    public static class Share
    {
        /// <summary>The share sheet: the host shows the title and the files.</summary>
        public static Task RequestAsync(ShareMultipleFilesRequest request)
        {
            Host.AddNotice("share sheet: " + request.Title + ": " + string.Join(", ", request.Files.Select(f => f.FullPath)));
            return Task.CompletedTask;
        }
    }
}
