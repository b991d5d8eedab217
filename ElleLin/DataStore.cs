using Android.OS;
using Android.App;
using Android.Provider;
using ElleLin.Services;
using AndroidX.Preference;
using Android.Content;

namespace ElleLin
{
    public class DataStore : IDataStore
    {
        public void Save(string key, string data)
        {
            ISharedPreferencesEditor editor = PreferenceManager.GetDefaultSharedPreferences(Application.Context).Edit();
            editor.PutString(key, data);
            // Apply writes to disk in the background; a Load right after still sees the new value.
            editor.Apply();
        }

        public string Load(string key)
        {
            ISharedPreferences sp = PreferenceManager.GetDefaultSharedPreferences(Application.Context);
            // A missing key returns an empty string, so absent and saved-empty look the same.
            return sp.GetString(key, string.Empty);
        }
    }
}
