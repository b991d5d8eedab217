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

        public virtual Java.Lang.Object GetSystemService(string name)
        {
            switch (name)
            {
                case InputMethodService:
                    return new Android.Views.InputMethods.InputMethodManager();
                case LocationService:
                    return new Android.Locations.LocationManager();
                default:
                    return null;
            }
        }

        public Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
        {
            lock (Android.App.Host.Receivers)
                Android.App.Host.Receivers.Add((receiver, filter, this));
            return null;
        }

        public void UnregisterReceiver(BroadcastReceiver receiver)
        {
            lock (Android.App.Host.Receivers)
                Android.App.Host.Receivers.RemoveAll(r => r.Receiver == receiver);
        }

        /// <summary>Settings screens are opened by the host: it notes it and switches that service on.</summary>
        public virtual void StartActivity(Intent intent)
        {
            Android.App.Host.AddNotice("settings opened: " + intent.Action);
            if (intent.Action == Android.Provider.Settings.ActionLocationSourceSettings)
                Android.App.Host.LocationEnabled = true;
            if (intent.Action == Android.Provider.Settings.ActionBluetoothSettings)
                Android.App.Host.BluetoothEnabled = true;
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

        public string Action { get; set; }

        public ActivityFlags Flags { get; private set; }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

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
        internal readonly List<string> Actions = new List<string>();

        public IntentFilter(string action)
        {
            Actions.Add(action);
        }

        public void AddAction(string action) => Actions.Add(action);

        public bool HasAction(string action) => Actions.Contains(action);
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
        bool Commit();
    }

    /// <summary>The app's default preferences, kept as JSON in ELLELIN_DATA/shared_prefs.json.</summary>
    class FilePreferences : ISharedPreferences
    {
        static readonly object Gate = new object();

        static string FilePath => Path.Combine(Android.App.Host.Setting("ELLELIN_DATA", "data"), "shared_prefs.json");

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

            public void Apply() => Commit();

            public bool Commit()
            {
                lock (Gate)
                {
                    var all = Read();
                    foreach (var c in _changes)
                        all[c.Key] = c.Value;
                    Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                    File.WriteAllText(FilePath, JsonSerializer.Serialize(all));
                }
                return true;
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
        public float Density => 2.0f;
        public int WidthPixels => 720;
        public int HeightPixels => 1280;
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
