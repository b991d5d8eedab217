/*
 * Checks surveying on a connected receiver: starting and resuming a logged survey, confirmation
 * when disconnecting mid-survey, the survey-style settings, and the antenna height field. A
 * survey's effects are read from the LOG_*.txt files under the receiver's folder, from the flyout
 * menu's view model, and from the screen text.
 */
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading;
using Android.Graphics.Drawables;
using Android.Graphics.Drawables.Shapes;
using ElleLin.ViewModels;
using ElleLin.Views;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace ElleLin.Tests
{
    public class SurveyTests
    {
        /// <summary>
        /// Device-list line that makes the test receiver visible again after it was removed.
        /// </summary>
        const string Device = "R10 Rover;00:11:22:33:44:55\n";
        /// <summary>
        /// Send command that taps the confirming button.
        /// </summary>
        const string Yes = "tap Sie erhalten";

        /// <summary>
        /// Lists the receiver's survey logs sorted by name; Last then gives the greatest name.
        /// </summary>
        static string[] Logs(Phone phone) =>
            Directory.GetFiles(Path.Combine(phone.Receivers, "00-11-22-33-44-55", "files"), "LOG_*.txt").OrderBy(f => f).ToArray();

        /// <summary>
        /// The flyout view model carries IsRecording and IsConnected; read it only on the main
        /// thread.
        /// </summary>
        static MenuFlyoutViewModel Menu() =>
            (MenuFlyoutViewModel)((FlyoutPage)((NavigationPage)Application.Current.MainPage).RootPage).Flyout.BindingContext;

        static bool MenuIsRecording(Phone phone) => phone.Host.OnMain(() => Menu().IsRecording);

        static SurveyPage Top(Phone phone) =>
            phone.Host.OnMain(() => (SurveyPage)((NavigationPage)Application.Current.MainPage).Navigation.NavigationStack.Last());

        [Fact]
        public void ResumeLogsOnTheReceiverALostConnectionWaitsAndStopEndsIt()
        {
            using var phone = Phone.Connected("", "Gps 5 90 45 40 30 0 1\n");
            // PropertyChanged fires on the main thread while the test thread reads the names,
            // hence a concurrent queue.
            var told = new ConcurrentQueue<string>();
            phone.Host.OnMain(() => Menu().PropertyChanged += (s, e) => told.Enqueue(e.PropertyName));
            // The antenna height typed before starting must appear in the log as
            // antenna_height=1.5.
            phone.Send("type AntennaHeight 1.5");
            phone.Send("tap Umfrage fortsetzen");
            phone.WaitFor("Umfrage läuft");
            // The survey clock must move off 00:00:00 within 15 seconds.
            Assert.True(SpinWait.SpinUntil(() => !phone.Host.Screen().Contains("00:00:00"), 15000), "the time does not run");
            Assert.True(MenuIsRecording(phone));
            Assert.Contains(nameof(MenuFlyoutViewModel.IsRecording), told);
            Assert.Contains("antenna_height=1.5", File.ReadAllText(Logs(phone).Single()));

            // Removing the device mid-survey puts the survey into waiting, with 0 / 0 satellites.
            // Restoring it brings 1 / 1 back.
            File.WriteAllText(phone.DevicesFile, "");
            phone.WaitFor("Warten auf Messung");
            phone.WaitFor("0 / 0");
            File.WriteAllText(phone.DevicesFile, Device);
            phone.WaitFor("1 / 1");
            // Waits until the menu has reported a connection change, so the resume acts on the
            // reconnected receiver.
            ReceiverTests.WaitUntil(phone, () => told.Contains(nameof(MenuFlyoutViewModel.IsConnected)));
            phone.Send("tap Umfrage fortsetzen");
            phone.WaitFor("Umfrage läuft");
            // Resuming after the lost connection starts a second log file.
            Assert.Equal(2, Logs(phone).Length);

            // Stopping empties the survey view, clears IsRecording and writes stopped= into the
            // last log, which the file manager then lists.
            Assert.Contains("\nLeer\n", phone.Send("tap Statische Messung stoppen"));
            Assert.False(MenuIsRecording(phone));
            Assert.Contains("stopped=", File.ReadAllText(Logs(phone).Last()));
            phone.Send("back");
            phone.Send("menu");
            phone.Send("tap Dateimanager");
            phone.WaitFor(Path.GetFileName(Logs(phone).Last()));
        }

        [Fact]
        public void DisconnectingWhileASurveyRunsAsksFirstAndOpensTheSurveyOnYes()
        {
            using var phone = Phone.Connected();
            phone.Send("tap Umfrage fortsetzen");
            phone.WaitFor("Umfrage läuft");
            phone.Send("back");
            // Holding the receiver during a survey first asks to end the connection, then warns
            // that a survey runs. The second yes opens the survey page, and the receiver stays
            // connected.
            phone.Send("hold R10 Rover");
            phone.WaitFor("== dialog: Verbindung ist beendet ==");
            phone.Send(Yes);
            phone.WaitFor("== dialog: Umfrage läuft ==");
            phone.Send(Yes);
            phone.WaitFor("== Messpunkt (SurveyPage) ==");
            Assert.Equal(Trimble.Ssi.Connection.ConnectionState.Connected, phone.Host.OnMain(() => Models.AppState.CurrentInstrument.ConnectionState));
        }

        [Fact]
        public void SurveyStyleIsCheckedKeptAndHandedToTheReceiver()
        {
            using var phone = Phone.Connected();
            phone.Send("back");
            phone.Send("menu");
            phone.Send("tap Umfragestil");
            // 12 is above the allowed 0 to 10 degrees, so the field keeps 10 and a toast states
            // the range.
            var refused = phone.Send("type ElevationMask 12");
            Assert.Contains("[Höhenmaske: 10]", refused);
            Assert.Contains("toast: Höhenmaskeneinstellung muss >=0 und <= 10  Grad", refused);
            phone.Send("type ElevationMask 7");
            phone.Send("type LoggingInterval 5");
            phone.Send("back");
            phone.Send("menu");
            phone.Send("tap Messpunkt");
            phone.Send("tap Umfrage fortsetzen");
            phone.WaitFor("Umfrage läuft");
            var log = File.ReadAllText(Logs(phone).Single());
            // The accepted mask and interval are written into the survey log in this order.
            Assert.Contains("elevation_mask=7\ninterval=5\n", log);

            // After a restart the style page still shows 7 and 5.
            phone.Restart();
            phone.WaitFor("Empfänger");
            phone.Send("back");
            phone.Send("menu");
            var page = phone.Send("tap Umfragestil");
            Assert.Contains("[Höhenmaske: 7]\n[Protokollierungsintervall: 5]", page);
        }

        [Fact]
        public void AntennaHeightFieldIsDrawnByItsRendererAndBackClosesTheKeyboardFirst()
        {
            using var phone = Phone.Connected();
            // The field's native background is a LayerDrawable set up by EditFieldRenderer.
            LayerDrawable Background() => phone.Host.OnMain(() =>
                (LayerDrawable)((EditFieldRenderer)Platform.GetRenderer(Top(phone).FindByName<NumericField>("AntennaHeightField"))).Control.Background);
            var layers = Background();
            // At rest it has two layers: a shape filled with RGB 243, 243, 247 and the Antenne
            // label text.
            Assert.Equal(2, layers.NumberOfLayers);
            Assert.Equal(Android.Graphics.Color.Rgb(243, 243, 247), ((ShapeDrawable)layers.GetDrawable(0)).Paint.Color);
            Assert.Equal("Antenne", ((TextDrawable)layers.GetDrawable(1)).Text);

            // Tapping the field opens the keyboard and adds a third layer drawn as a path shape.
            Assert.Contains("(keyboard up: Antenne)", phone.Send("tap AntennaHeight"));
            Assert.IsType<PathShape>(((ShapeDrawable)Background().GetDrawable(2)).Shape);
            // The first back only closes the keyboard and stays on the survey page; the second
            // navigates back to the receiver page.
            var screen = phone.Send("back");
            Assert.StartsWith("== Messpunkt (SurveyPage) ==", screen);
            Assert.DoesNotContain("keyboard up", screen);
            Assert.StartsWith("== Empfängerverwaltung (ReceiverConnectPage) ==", phone.Send("back"));
        }
    }
}
