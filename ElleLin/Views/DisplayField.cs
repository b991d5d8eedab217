using Xamarin.Forms;

namespace ElleLin.Views
{
    /// <summary>
    /// A read-only text on a page.
    /// </summary>
    public class DisplayField : Label
    {
        public DisplayField()
        {
            VerticalTextAlignment = TextAlignment.Center;
        }
    }
}
