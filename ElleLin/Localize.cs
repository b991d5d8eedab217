using System.Globalization;

namespace ElleLin
{
    /// <summary>
    /// ILocalize on Android: the phone's language, e.g. Java's zh_TW as zh-TW.
    /// </summary>
    public class Localize : ILocalize
    {
        public CultureInfo GetCurrentCultureInfo()
        {
            var locale = Java.Util.Locale.Default;
            var name = string.IsNullOrEmpty(locale.Country) ? locale.Language : locale.Language + "-" + locale.Country;
            try
            {
                return new CultureInfo(name);
            }
            catch (CultureNotFoundException)
            {
                return new CultureInfo(locale.Language);
            }
        }
    }
}
