using System;
using System.Resources;
using ElleLin.Resx;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElleLin
{
    /// <summary>
    /// Text of a resource key in the phone's language: zh-HK and zh-TW have their own texts, every
    /// other language the default ones; a key a language lacks falls back to the default text, and
    /// an unknown key is shown as it is.
    /// </summary>
    [ContentProperty("Text")]
    public class TranslateExtension : IMarkupExtension
    {
        public string Text { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            if (Text == null)
            {
                return string.Empty;
            }

            var culture = DependencyService.Get<ILocalize>()?.GetCurrentCultureInfo();
            ResourceManager manager = culture?.Name switch
            {
                "zh-HK" => AppResources_zh_rHK.ResourceManager,
                "zh-TW" => AppResources_zh_rTW.ResourceManager,
                _ => AppResources.ResourceManager
            };
            var invariant = System.Globalization.CultureInfo.InvariantCulture;
            return manager.GetString(Text, invariant) ?? AppResources.ResourceManager.GetString(Text, invariant) ?? Text;
        }
    }

    public static class StringExtensions
    {
        public static string Translate(this string key)
        {
            return (string)new TranslateExtension { Text = key }.ProvideValue(null);
        }
    }

    public interface ILocalize
    {
        System.Globalization.CultureInfo GetCurrentCultureInfo();
    }
}
