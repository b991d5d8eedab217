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
        Unknown,
        Denied,
        Disabled,
        Granted,
        Restricted,
    }

    public static class Permissions
    {
        public static Task<PermissionStatus> CheckStatusAsync<T>() where T : BasePermission, new() => new T().CheckStatusAsync();

        public static Task<PermissionStatus> RequestAsync<T>() where T : BasePermission, new() => new T().RequestAsync();

        public abstract class BasePermission
        {
            public abstract Task<PermissionStatus> CheckStatusAsync();

            public abstract Task<PermissionStatus> RequestAsync();
        }

        public class RequestResult
        {
            public string[] Permissions { get; set; }

            public Permission[] GrantResults { get; set; }
        }

        public class BasePlatformPermission : BasePermission
        {
            public virtual (string androidPermission, bool isRuntime)[] RequiredPermissions => new (string, bool)[0];

            public override Task<PermissionStatus> CheckStatusAsync() =>
                Task.FromResult(RequiredPermissions.All(p => DoCheck(p.androidPermission) == PermissionStatus.Granted)
                    ? PermissionStatus.Granted
                    : PermissionStatus.Denied);

            public override async Task<PermissionStatus> RequestAsync()
            {
                if (await CheckStatusAsync() == PermissionStatus.Granted)
                    return PermissionStatus.Granted;
                var result = await DoRequest(RequiredPermissions.Select(p => p.androidPermission).ToArray());
                return result.GrantResults.All(r => r == Permission.Granted) ? PermissionStatus.Granted : PermissionStatus.Denied;
            }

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

        static string GrantedFile => Path.Combine(Host.Setting("ELLELIN_DATA", "data"), "granted_permissions.txt");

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
                Permissions = permissions,
                GrantResults = permissions.Select(p => declared.Contains(p) ? Permission.Granted : Permission.Denied).ToArray(),
            };
        }

        /// <summary>The uses-permission names of the AndroidManifest.xml next to the app (or under Properties/).</summary>
        static HashSet<string> Declared()
        {
            var folders = new List<string> { AppContext.BaseDirectory };
            var app = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == "ElleLin");
            if (app != null && app.Location != "")
                folders.Insert(0, Path.GetDirectoryName(app.Location));
            foreach (var folder in folders)
            {
                foreach (var path in new[] { Path.Combine(folder, "AndroidManifest.xml"), Path.Combine(folder, "Properties", "AndroidManifest.xml") })
                {
                    if (File.Exists(path))
                    {
                        var text = File.ReadAllText(path);
                        return new HashSet<string>(Regex.Matches(text, @"<uses-permission[^>]*android:name=""([^""]+)""")
                            .Select(m => m.Groups[1].Value));
                    }
                }
            }
            return new HashSet<string>();
        }
    }

    public class ShareFile
    {
        public ShareFile(string fullPath)
        {
            FullPath = fullPath;
            FileName = Path.GetFileName(fullPath);
        }

        public string FullPath { get; }

        public string FileName { get; }
    }

    public class ShareMultipleFilesRequest
    {
        public string Title { get; set; }

        public List<ShareFile> Files { get; set; } = new List<ShareFile>();
    }

    public static class Share
    {
        /// <summary>The share sheet: the host shows the title and the files.</summary>
        public static Task RequestAsync(ShareMultipleFilesRequest request)
        {
            Host.AddNotice("share sheet: " + request.Title + ": " + string.Join(", ", (request.Files ?? new List<ShareFile>()).Select(f => f.FullPath)));
            return Task.CompletedTask;
        }
    }
}
