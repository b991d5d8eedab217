/*
 * Builds the FAQ screen from an HTML resource chosen by the current culture's two-letter language
 * code, and falls back to the English file when opening the localized one yields null. All the
 * work runs in the constructor, and the text is shown in the web view named Web.
 */
using System.IO;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElleLin.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FaqPage : DLContentPage
    {
        public FaqPage()
        {
            // This runs first so that Web exists before its Source is set below.
            InitializeComponent();

            // get the current language
            var culture = DependencyService.Get<ILocalize>().GetCurrentCultureInfo();

            // For example, "fr-CA" gives "fr", while a null culture or a name shorter than two
            // characters gives "en".
            var lang = culture is null || culture.Name.Length < 2 ? "en" : culture.Name.Substring(0, 2);

            // With "fr", this is faq/help_faq-fr.htm.
            var fileToUse = $"faq/help_faq-{lang}.htm";
            LOG.d(fileToUse);

            var enFile = "faq/help_faq-en.htm";
            string html;
            using (var stream = ResourceAccessor.Open(fileToUse))
            {
                // The English resource is opened even when the localized one is found.
                using (var enstream = ResourceAccessor.Open(enFile))
                {
                    if (stream is null)
                    {
                        using (var reader = new StreamReader(enstream))
                        {
                            html = reader.ReadToEnd();
                            // display the FAQs with the default language versions if not available
                        }
                    }
                    else
                    {
                        using (var reader = new StreamReader(stream))
                        {
                            html = reader.ReadToEnd();
                            // display the FAQs
                        }
                    }

                    // The HTML string is handed to the view as-is.
                    Web.Source = new HtmlWebViewSource { Html = html };

                }
            }


        }


    }

}
