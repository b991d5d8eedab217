/*
 * Walks the flyout menu of a scripted phone: the start page, every entry it opens, and the entries
 * that need a connected receiver. Flyout reaches the menu page through the navigation and flyout
 * pages, so it runs inside Host.OnMain like other reads of live pages.
 */
using System.Linq;
using ElleLin.Views;
using Xamarin.Forms;
using Xunit;

namespace ElleLin.Tests
{
    public class MenuTests
    {
        /// <summary>
        /// Throws an invalid cast if the main page is no longer a NavigationPage around a
        /// FlyoutPage.
        /// </summary>
        static MenuFlyoutPageFlyout Flyout() =>
            (MenuFlyoutPageFlyout)((FlyoutPage)((NavigationPage)Application.Current.MainPage).RootPage).Flyout;

        [Fact]
        public void AppStartsOnTheScanPageAndBackShowsTheReceiverManager()
        {
            // Not started, so Start can return the very first screen.
            using var phone = new Phone(start: false);
            Assert.StartsWith("== Scannen Sie nach Empfänger (ScanReceiversPage) ==", phone.Start());
            var screen = phone.Send("back");
            Assert.StartsWith("== Empfängerverwaltung (ReceiverConnectPage) ==", screen);
            Assert.Contains("Sie haben noch keine Geräte verbunden", screen);
        }

        [Fact]
        public void MenuOpensEveryScreen()
        {
            using var phone = new Phone();
            phone.Send("back");
            foreach (var (entry, page) in new[]
            {
                ("Umfragestil", "Umfragestil (SurveySettingsPage)"), ("Hilfe und FAQ", "Hilfe und FAQ (FaqPage)"),
                ("Kontaktieren Sie uns", "Kontaktieren Sie uns (ContactPage)"), ("Über", "Über. (AboutPage)"),
            })
            {
                phone.Send("menu");
                Assert.StartsWith("== " + page + " ==", phone.Send("tap " + entry));
                // Back after each entry so the next menu tap starts from the same state.
                phone.Send("back");
            }

            phone.Send("menu");
            Assert.StartsWith("== Empfängerverwaltung (ReceiverConnectPage) ==", phone.Send("tap Empfängerverwaltung"));
            // Choosing the receiver manager leaves the detail stack with one page, so menu opens
            // the flyout instead of going back.
            Assert.Single(phone.Host.OnMain(() => ((FlyoutPage)((NavigationPage)Application.Current.MainPage).RootPage).Detail.Navigation.NavigationStack));
            Assert.StartsWith("== menu:", phone.Send("menu"));
        }

        [Fact]
        public void UtilitiesAndMeasurePointStayDisabledAndGreyUntilAReceiverIsConnected()
        {
            using (var phone = new Phone())
            {
                phone.Send("back");
                var menu = phone.Send("menu");
                Assert.Contains("- Messpunkt (disabled)\n", menu);
                Assert.Contains("- Dateimanager (disabled)\n", menu);
                Assert.Contains("- Daten freigeben (disabled)\n", menu);
                // A disabled entry cannot be tapped.
                Assert.StartsWith("nothing to tap", phone.Send("tap Dateimanager"));
                // The grey of connection-only entries is LightGray while disconnected and Gray
                // once a receiver is connected.
                Assert.Equal(Color.LightGray, phone.Host.OnMain(() => Flyout().connectMenuItemsClr));
            }

            using var connected = Phone.Connected();
            connected.Send("back");
            Assert.DoesNotContain("(disabled)", connected.Send("menu"));
            Assert.Equal(Color.Gray, connected.Host.OnMain(() => Flyout().connectMenuItemsClr));
            connected.Send("tap Dateimanager");
            connected.WaitFor("(ReceiverFilesPage) ==");
            connected.Send("back");
            connected.Send("menu");
            connected.Send("tap Daten freigeben");
            connected.WaitFor("(EmailDataFilesPage) ==");
            connected.Send("back");
            connected.Send("menu");
            connected.Send("tap Messpunkt");
            connected.WaitFor("SurveyPage");
            // Measure point pushes SurveyPage on top of the navigation stack.
            Assert.IsType<SurveyPage>(connected.Host.OnMain(() => ((NavigationPage)Application.Current.MainPage).Navigation.NavigationStack.Last()));
        }
    }
}
