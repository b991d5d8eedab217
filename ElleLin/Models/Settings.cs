using System.Globalization;
using ElleLin.Services;
using Xamarin.Forms;

namespace ElleLin.Models
{
    /// <summary>
    /// The app's settings, each read from and written to the IDataStore at once, so a value set
    /// survives a restart of the app.
    /// </summary>
    public class Settings
    {
        public static Settings Instance { get; } = new Settings();

        public bool TpsdkLogging
        {
            get => GetBool(nameof(TpsdkLogging), false);
            set => Set(nameof(TpsdkLogging), value);
        }

        public bool BtNameFilter
        {
            get => GetBool(nameof(BtNameFilter), true);
            set => Set(nameof(BtNameFilter), value);
        }

        public bool UsePhoneKeyboard
        {
            get => GetBool(nameof(UsePhoneKeyboard), true);
            set => Set(nameof(UsePhoneKeyboard), value);
        }

        public bool LastSessionInfoValid
        {
            get => GetBool(nameof(LastSessionInfoValid), false);
            set => Set(nameof(LastSessionInfoValid), value);
        }

        /// <summary>
        /// Survey style: elevation mask in degrees (0 to 10).
        /// </summary>
        public int ElevationMask
        {
            get => GetInt(nameof(ElevationMask), 10);
            set => Set(nameof(ElevationMask), value);
        }

        /// <summary>
        /// Survey style: logging interval in seconds.
        /// </summary>
        public int LoggingInterval
        {
            get => GetInt(nameof(LoggingInterval), 1);
            set => Set(nameof(LoggingInterval), value);
        }

        public string Load(string key) => DependencyService.Get<IDataStore>().Load(key);

        public void Save(string key, string data) => DependencyService.Get<IDataStore>().Save(key, data);

        private bool GetBool(string key, bool defaultValue) => bool.TryParse(Load(key), out var value) ? value : defaultValue;

        private int GetInt(string key, int defaultValue) => int.TryParse(Load(key), out var value) ? value : defaultValue;

        private void Set(string key, object value) => Save(key, System.Convert.ToString(value, CultureInfo.InvariantCulture));
    }
}
