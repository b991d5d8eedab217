// Stand-in for Rg.Plugins.Popup: PopupPage and PopupNavigation.Instance over the host's popup stack.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
        /// <summary>The host has no background to click: kept only for the app to set.</summary>
        public bool CloseWhenBackgroundIsClicked { get; set; } = true;
    }
}

namespace Rg.Plugins.Popup.Services
{
    using Rg.Plugins.Popup.Pages;

    public class PopupNavigation
    {
        public static PopupNavigation Instance { get; } = new PopupNavigation();

        public IReadOnlyList<PopupPage> PopupStack => Host.Run(() => Host.Popups.OfType<PopupPage>().ToList());

        public Task PushAsync(PopupPage page, bool animate = true) => Device.InvokeOnMainThreadAsync(() =>
        {
            Host.Popups.Add(page);
            page.SendAppearing();
        });

        public Task PopAsync() => Device.InvokeOnMainThreadAsync(() =>
        {
            if (Host.Popups.Count == 0)
                throw new System.IndexOutOfRangeException("No Page in PopupStack");
            var page = Host.Popups[Host.Popups.Count - 1];
            Host.Popups.Remove(page);
            page.SendDisappearing();
        });
    }
}
