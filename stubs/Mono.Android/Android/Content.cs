// Stand-in for Android.Content of Mono.Android: Context, Intent, receivers, shared preferences, permissions.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace Android.Content
{
    public class Context : Java.Lang.Object
    {
        public const string InputMethodService = "input_method";
        public const string LocationService = "location";

        public Android.Content.Res.Resources Resources { get; } = new Android.Content.Res.Resources();

        public Java.Lang.Object GetSystemService(string name)
        {
            switch (name)
            {
                case InputMethodService:
                    return new Android.Views.InputMethods.InputMethodManager();
                case LocationService:
                    return new Android.Locations.LocationManager();
                default:
                    // Every other service name gives null here, where Android returns that
                    // service's manager.
                    return null;
            }
        }

        public void RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
        {
            lock (Android.App.Host.Receivers)
                Android.App.Host.Receivers.Add((receiver, filter, this));
        }

        public void UnregisterReceiver(BroadcastReceiver receiver)
        {
            lock (Android.App.Host.Receivers)
                Android.App.Host.Receivers.RemoveAll(r => r.Receiver == receiver);
        }

        /// <summary>The location settings screen (the only one the app opens): the host notes it and switches location on.</summary>
        public void StartActivity(Intent intent)
        {
            Android.App.Host.AddNotice("settings opened: " + intent.Action);
            Android.App.Host.LocationEnabled = true;
        }
    }

    [Flags]
    public enum ActivityFlags
    {
        NewTask = 0x10000000,
    }

    public class Intent : Java.Lang.Object
    {
        readonly Dictionary<string, Java.Lang.Object> _extras = new Dictionary<string, Java.Lang.Object>();

        public Intent(string action)
        {
            Action = action;
        }

        public string Action { get; }

        /// <summary>
        /// The flags are ignored and the same intent is returned unchanged.
        /// </summary>
        public Intent AddFlags(ActivityFlags flags) => this;

        public Intent PutExtra(string name, Java.Lang.Object value)
        {
            _extras[name] = value;
            return this;
        }

        public Java.Lang.Object GetParcelableExtra(string name) => _extras.TryGetValue(name, out var v) ? v : null;
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    public class IntentFilter : Java.Lang.Object
    {
        readonly List<string> _actions = new List<string>();

        public IntentFilter(string action)
        {
            _actions.Add(action);
        }

        public void AddAction(string action) => _actions.Add(action);

        public bool HasAction(string action) => _actions.Contains(action);
    }

    public interface ISharedPreferences
    {
        string GetString(string key, string defValue);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString(string key, string value);
        void Apply();
    }

    /// <summary>The app's default preferences, kept as JSON in ELLELIN_DATA/shared_prefs.json.</summary>
    class FilePreferences : ISharedPreferences
    {
        static readonly object Gate = new object();

        static string FilePath => Path.Combine(Android.App.Host.Setting("ELLELIN_DATA"), "shared_prefs.json");

        static Dictionary<string, string> Read()
        {
            var path = FilePath;
            return File.Exists(path)
                ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) ?? new Dictionary<string, string>()
                : new Dictionary<string, string>();
        }

        public string GetString(string key, string defValue)
        {
            lock (Gate)
                return Read().TryGetValue(key, out var v) ? v : defValue;
        }

        public ISharedPreferencesEditor Edit() => new Editor();

        class Editor : ISharedPreferencesEditor
        {
            readonly Dictionary<string, string> _changes = new Dictionary<string, string>();

            public ISharedPreferencesEditor PutString(string key, string value)
            {
                _changes[key] = value;
                return this;
            }

            /// <summary>
            /// The file is written before Apply returns, whereas Android's Apply saves to disk in
            /// the background.
            /// </summary>
            public void Apply()
            {
                lock (Gate)
                {
                    var all = Read();
                    foreach (var c in _changes)
                        all[c.Key] = c.Value;
                    Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                    File.WriteAllText(FilePath, JsonSerializer.Serialize(all));
                }
            }
        }
    }
}

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics();
    }
}

namespace Android.Util
{
    public class DisplayMetrics : Java.Lang.Object
    {
        /// <summary>
        /// The density is fixed at 2.0 on every host, unlike Android, which reports the screen's
        /// real density.
        /// </summary>
        public float Density => 2.0f;
    }
}

namespace Android.Content.PM
{
    public enum Permission
    {
        Denied = -1,
        Granted = 0,
    }
}

namespace AndroidX.Preference
{
    public static class PreferenceManager
    {
        public static Android.Content.ISharedPreferences GetDefaultSharedPreferences(Android.Content.Context context) =>
            new Android.Content.FilePreferences();
    }
}
