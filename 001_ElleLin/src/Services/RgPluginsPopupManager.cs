using System.Linq;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace ElleLin.Services
{
    /// <summary>
    /// Shows and closes the popups on the main thread.
    /// </summary>
    public static class RgPluginsPopupManager
    {
        public static Task PushAsync(PopupPage popup)
        {
            return Device.InvokeOnMainThreadAsync(() => PopupNavigation.Instance.PushAsync(popup));
        }

        public static Task PopIfAny()
        {
            return Device.InvokeOnMainThreadAsync(async () =>
            {
                if (PopupNavigation.Instance.PopupStack.Any())
                {
                    await PopupNavigation.Instance.PopAsync();
                }
            });
        }
    }
}
