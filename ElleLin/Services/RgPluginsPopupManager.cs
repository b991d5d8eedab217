using System.Linq;
using System.Threading;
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
        private static readonly SemaphoreSlim popGate = new SemaphoreSlim(1, 1);

        public static Task PushAsync(PopupPage popup)
        {
            return Device.InvokeOnMainThreadAsync(() => PopupNavigation.Instance.PushAsync(popup));
        }

        /// <summary>
        /// One check-and-pop at a time: the pop itself runs later on the main thread, so two callers
        /// that both saw the same popup would otherwise pop an empty stack.
        /// </summary>
        public static async Task PopIfAny()
        {
            await popGate.WaitAsync();
            try
            {
                await Device.InvokeOnMainThreadAsync(async () =>
                {
                    if (PopupNavigation.Instance.PopupStack.Any())
                    {
                        await PopupNavigation.Instance.PopAsync();
                    }
                });
            }
            finally
            {
                popGate.Release();
            }
        }
    }
}
