using Xamarin.Forms;

namespace ElleLin.Views
{
    /// <summary>
    /// The bold title of a section of a page.
    /// </summary>
    public class SectionTitleLabel : Label
    {
        public SectionTitleLabel()
        {
            FontAttributes = FontAttributes.Bold;
            FontSize = 18;
            Margin = new Thickness(0, 10, 0, 5);
        }
    }
}
