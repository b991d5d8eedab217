/*
 * Code-behind for a page whose XAML layout is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElleLin.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ContactPage : DLContentPage
	{
        /// <summary>
        /// Loads the page's XAML-defined content; without this call the page has none.
        /// </summary>
        public ContactPage() => InitializeComponent();
    }
}
