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
        public static readonly BindableProperty CloseWhenBackgroundIsClickedProperty =
            BindableProperty.Create(nameof(CloseWhenBackgroundIsClicked), typeof(bool), typeof(PopupPage), true);

        public bool CloseWhenBackgroundIsClicked
        {
            get => (bool)GetValue(CloseWhenBackgroundIsClickedProperty);
            set => SetValue(CloseWhenBackgroundIsClickedProperty, value);
        }

        protected override bool OnBackButtonPressed() => false;
    }
}

namespace Rg.Plugins.Popup.Contracts
{
    public interface IPopupNavigation
    {
        IReadOnlyList<Pages.PopupPage> PopupStack { get; }

        Task PushAsync(Pages.PopupPage page, bool animate = true);

        Task PopAsync(bool animate = true);

        Task PopAllAsync(bool animate = true);
    }
}

namespace Rg.Plugins.Popup.Services
{
    using Rg.Plugins.Popup.Contracts;
    using Rg.Plugins.Popup.Pages;

    public static class PopupNavigation
    {
        public static IPopupNavigation Instance { get; } = new HostPopupNavigation();

        class HostPopupNavigation : IPopupNavigation
        {
            public IReadOnlyList<PopupPage> PopupStack => Host.Run(() => Host.Popups.OfType<PopupPage>().ToList());

            public Task PushAsync(PopupPage page, bool animate = true) => Device.InvokeOnMainThreadAsync(() =>
            {
                Host.Popups.Add(page);
                page.SendAppearing();
            });

            public Task PopAsync(bool animate = true) => Device.InvokeOnMainThreadAsync(() =>
            {
                if (Host.Popups.Count == 0)
                    throw new System.IndexOutOfRangeException("No Page in PopupStack");
                var page = Host.Popups[Host.Popups.Count - 1];
                Host.Popups.Remove(page);
                page.SendDisappearing();
            });

            public Task PopAllAsync(bool animate = true) => Device.InvokeOnMainThreadAsync(() =>
            {
                while (Host.Popups.Count > 0)
                {
                    var page = Host.Popups[Host.Popups.Count - 1];
                    Host.Popups.Remove(page);
                    page.SendDisappearing();
                }
            });
        }
    }
}
