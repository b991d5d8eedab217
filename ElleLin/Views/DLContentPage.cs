using Xamarin.Forms;

namespace ElleLin.Views
{
    /// <summary>
    /// The base page of most pages of the app.
    /// </summary>
    public class DLContentPage : ContentPage
    {
    }
}
