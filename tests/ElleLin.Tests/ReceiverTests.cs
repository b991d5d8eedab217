/*
 * Drives the app end to end through a Phone harness to check receiver scanning, connecting, the
 * recent-receiver list and automatic reconnection. Each test steers the app with text commands
 * such as tap, hold, back and menu. It reads the screen text that Send and WaitFor return. It
 * changes what the app sees by rewriting DevicesFile (one name;id per line), registering receivers
 * with Receiver or switching host flags. App state such as AppState and ReceiverManager is only
 * read inside Host.OnMain, so those reads run on the main thread.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ElleLin.Models;
using ElleLin.Services;
using Trimble.Ssi.Connection;
using Xamarin.Forms;
using Xunit;

namespace ElleLin.Tests
{
    public class ReceiverTests
    {
        /// <summary>
        /// Label of the confirming button in the connect, disconnect and rescan dialogs; tests tap
        /// it by this text.
        /// </summary>
        const string Yes = "Sie erhalten";

        /// <summary>
        /// Resolves ReceiverManager on the main thread so tests can assert on its auto-connect
        /// state.
        /// </summary>
        static ReceiverManager Manager(Phone phone) => phone.Host.OnMain(() => DependencyService.Get<ReceiverManager>());

        /// <summary>
        /// Polls condition on the main thread every 100 ms until it holds. After 15000 ms
        /// (TickCount64 counts milliseconds) the assertion fails, and its message carries the
        /// current screen text. SurveyTests uses it too.
        /// </summary>
        internal static void WaitUntil(Phone phone, Func<bool> condition)
        {
            var end = Environment.TickCount64 + 15000;
            while (!phone.Host.OnMain(condition))
            {
                Assert.True(Environment.TickCount64 < end, "condition not met:\n" + phone.Host.Screen());
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Counts failed connect attempts in the app log. Split yields one more piece than there
        /// are matches, so a log with two "SDK Connect done (False)" lines gives 3. Tests only
        /// compare two calls, so that extra one cancels out.
        /// </summary>
        static int FailedAttempts(Phone phone) =>
            File.ReadAllText(Path.Combine(phone.Storage, "Trimble", "ElleLin", "ElleLin_Log.txt")).Split("SDK Connect done (False)").Length;

        [Fact]
        public void ScanListsTheReceiversTheNameFilterKeepsAndStopEndsIt()
        {
            using var phone = new Phone();
            // Seven receiver-like names are mixed with 100 speakers. The expected list below fixes
            // which of them the name filter keeps, for example "R10 Rover" but not "r10 low" or
            // "R1234".
            File.WriteAllText(phone.DevicesFile, "R10 Rover;01\nR1234;02\nR2;03\nTrimble DA2;04\nCatalyst GNSS;05\nr10 low;06\nX R999/;07\n"
                + string.Concat(Enumerable.Range(0, 100).Select(i => $"Speaker {i};9{i}\n")));
            // The scan tap is sent from another task, so this thread can watch the list fill and
            // tap the stop button while that call is still open. scan.Wait makes sure the call has
            // returned before the final screen is checked.
            var scan = Task.Run(() => phone.Send("tap Scannen Sie"));
            var screen = phone.WaitFor("X R999/");
            // While a scan runs, the stop button replaces the scan button.
            Assert.Contains("[Dienst stoppen]", screen);
            Assert.DoesNotContain("[Scannen Sie nach Empfänger]", screen);
            screen = phone.Send("tap Dienst stoppen");
            scan.Wait();
            Assert.Contains("[Scannen Sie nach Empfänger]", screen);
            var listed = screen.Split('\n').Where(l => l.StartsWith("- ")).ToArray();
            Assert.Equal(new[] { "- R10 Rover", "- Trimble DA2", "- Catalyst GNSS", "- X R999/" }, listed);

            // With the name filter off, names it dropped before, such as R1234 and JBL, are listed
            // too.
            phone.Host.OnMain(() => Settings.Instance.BtNameFilter = false);
            File.WriteAllText(phone.DevicesFile, "R1234;02\nJBL;03\n");
            phone.Send("tap Scannen Sie");
            Assert.Contains("- R1234", phone.WaitFor("- JBL"));
        }

        [Fact]
        public void ScanAsksToSwitchOnLocationAndBluetooth()
        {
            using var phone = new Phone("R10 Rover;01\n");
            phone.WaitFor("- R10 Rover\n[Scannen Sie nach Empfänger]");
            // With location off, the scan must stop at a dialog whose OK opens the location
            // settings.
            Android.App.Host.LocationEnabled = false;
            phone.Send("tap Scannen Sie");
            phone.WaitFor("Android-Standortberechtigung");
            Assert.Contains("settings opened: android.settings.LOCATION_SOURCE_SETTINGS", phone.Send("tap OK"));

            Android.App.Host.LocationEnabled = true;
            Android.App.Host.BluetoothEnabled = false;
            phone.Send("tap Scannen Sie");
            phone.WaitFor("Bluetooth ist ausgeschaltet");
            // Declining to switch Bluetooth on leaves the list empty. Accepting switches it on,
            // and the scan goes ahead.
            Assert.DoesNotContain("- R10 Rover", phone.Send("tap Nein"));
            phone.Send("tap Scannen Sie");
            phone.WaitFor("Bluetooth ist ausgeschaltet");
            phone.Send("tap Ja");
            phone.WaitFor("- R10 Rover");
            Assert.True(Android.App.Host.BluetoothEnabled);
        }

        [Fact]
        public void ConnectThroughTheAppEndsInTheLicenceError()
        {
            // start: false lets the receiver be registered before the app starts. Without
            // BehindLicence, the connect ends in the internal-error toast, with no current
            // instrument and a return to the receiver page.
            using var phone = new Phone("R10 Rover;00:11:22:33:44:55\n", start: false);
            phone.Receiver("00:11:22:33:44:55");
            phone.Start();
            var screen = phone.Send("tap R10 Rover");
            // The toast may already be on the screen the tap returned, or it may appear later, so
            // both cases are covered.
            screen = screen.Contains("toast: Interner Fehler") ? screen : phone.WaitFor("toast: Interner Fehler");
            Assert.Null(phone.Host.OnMain(() => AppState.CurrentInstrument));
            Assert.StartsWith("== Empfängerverwaltung (ReceiverConnectPage) ==", phone.WaitFor("Sie haben noch keine Geräte verbunden"));
        }

        [Fact]
        public void ConnectBehindTheLicenceSetsTheReceiverAndReadsItsProperties()
        {
            // 8388608 = 8 × 1024 × 1024 is expected to show as "8 MB". battery=45 is expected as
            // BatteryState 3, and charging=1 and firmware_update=1 as true. R10 Rover must be the
            // only recent receiver.
            using var phone = Phone.Connected("battery=45\ncharging=1\ninstalled_memory=8388608\nfirmware_update=1\n");
            Assert.DoesNotContain("popup:", phone.Host.Screen());
            var (state, recent, memory, firmware, battery, charging) = phone.Host.OnMain(() => (AppState.CurrentInstrument.ConnectionState,
                AppState.RecentInstruments.Single().Name, AppState.CurrentInstrument.InstalledMemory, AppState.CurrentInstrument.IsFirmwareUpdateRecommended,
                AppState.CurrentInstrumentInfo.BatteryState, AppState.CurrentInstrumentInfo.IsBatteryCharging));
            Assert.Equal((ConnectionState.Connected, "R10 Rover", "8 MB", true, 3, true), (state, recent, memory, firmware, battery, charging));
        }

        [Fact]
        public void ConnectFailsWithoutDataLoggingOrOutOfRange()
        {
            // R12 Base is registered with data_logging=0 and is rejected as not supported. R8 Away
            // is never registered, so its connect fails, and the message cites two attempts.
            // Neither ends up connected or in the recent list.
            using var phone = new Phone("R12 Base;00:11:22:33:44:66\nR8 Away;00:11:22:33:44:77\n", start: false);
            phone.Receiver("00:11:22:33:44:66", "data_logging=0\n");
            phone.Start();
            phone.BehindLicence();
            phone.Send("tap R12 Base");
            Assert.Contains("dialog: R12 Base", phone.WaitFor("Nicht unterstützt"));
            phone.Send("tap OK");
            phone.Send("tap Suche nach");
            phone.WaitFor("R8 Away");
            phone.Send("tap R8 Away");
            Assert.Contains("mit dem Gerät zu verbinden R8 Away", phone.WaitFor("vergangene zwei Versuche"));
            Assert.Equal(ConnectionState.Disconnected, phone.Host.OnMain(() => AppState.CurrentInstrumentInfo.ConnectionState));
            Assert.Empty(phone.Host.OnMain(() => AppState.RecentInstruments.ToList()));
        }

        [Fact]
        public void TappingAnotherRecentReceiverAsksDisconnectsAndConnectsIt()
        {
            using var phone = Phone.Connected();
            // A second receiver is registered and added to the device list while R10 Rover stays
            // connected.
            phone.Receiver("00:11:22:33:44:66");
            File.AppendAllText(phone.DevicesFile, "R12 Base;00:11:22:33:44:66\n");
            phone.Send("back");
            // Holding the connected receiver asks to disconnect, and confirming leads to the
            // not-connected screen.
            phone.Send("hold R10 Rover");
            phone.WaitFor(Yes);
            phone.Send("tap " + Yes);
            phone.WaitFor("nicht mit dem Gerät");
            phone.Send("tap Suche nach");
            phone.WaitFor("R12 Base");
            phone.Send("tap R12 Base");
            phone.WaitFor("SurveyPage");
            phone.Send("back");

            // Tapping a recent receiver while another is connected asks to disconnect and switch.
            // After the switch, R10 Rover must be listed above R12 Base, newest first.
            phone.Send("tap R10 Rover");
            Assert.Contains("Verbunden to R12 Base. Trennen und wechseln", phone.WaitFor(Yes));
            phone.Send("tap " + Yes);
            phone.WaitFor("SurveyPage");
            var screen = phone.Send("back");
            Assert.True(screen.IndexOf("- R10 Rover") < screen.IndexOf("- R12 Base"), screen);
            Assert.Equal("R10 Rover", phone.Host.OnMain(() => AppState.CurrentInstrument.IsConnected ? AppState.CurrentInstrumentInfo.Name : null));

            // Searching while connected asks before rescanning. Confirming opens the scan page
            // with the receiver disconnected.
            phone.Send("tap Suche nach");
            Assert.Contains("Verbunden to R10 Rover. Neu scannen", phone.WaitFor(Yes));
            Assert.Contains("ScanReceiversPage", phone.Send("tap " + Yes));
            Assert.False(phone.Host.OnMain(() => AppState.CurrentInstrument.IsConnected));
        }

        [Fact]
        public void RecentListKeepsTenNewestFirstAcrossRestarts()
        {
            using var phone = new Phone("R10 Rover;00:11:22:33:44:55\n", start: false);
            phone.Receiver("00:11:22:33:44:55");
            // Seeds ten stored entries (name;id;ticks) into the prefs file, R10 Old with the
            // smallest ticks through R100 Old with the largest. Connecting R10 Rover adds an
            // eleventh entry. After Restart only ten remain: R10 Rover first, then R100 Old and
            // R90 Old, while R10 Old drops out.
            var old = string.Join("\n", Enumerable.Range(1, 10).Select(i => $"R{i}0 Old;00:00:00:00:00:{i:00};{new DateTime(2020, 1, i, 0, 0, 0, DateTimeKind.Utc).Ticks}"));
            Directory.CreateDirectory(Path.Combine(phone.Dir, "data"));
            File.WriteAllText(Path.Combine(phone.Dir, "data", "shared_prefs.json"), System.Text.Json.JsonSerializer.Serialize(new { RecentInstruments = old }));
            phone.Start();
            phone.BehindLicence();
            phone.Send("tap Suche nach");
            phone.WaitFor("R10 Rover");
            phone.Send("tap R10 Rover");
            phone.WaitFor("SurveyPage");
            var screen = phone.Restart();
            var names = screen.Split('\n').Where(l => l.StartsWith("- ")).ToArray();
            Assert.Equal(10, names.Length);
            Assert.Equal(new[] { "- R10 Rover", "- R100 Old", "- R90 Old" }, names.Take(3));
            Assert.DoesNotContain("- R10 Old", names);
        }

        [Fact]
        public void ATapWhileConnectingIsBlockedWithAMessage()
        {
            using var phone = Phone.Connected();
            phone.Send("back");
            // With the state forced to Connecting, a tap is refused with a dialog. With
            // Disconnecting, a hold is refused the same way, so no new connect starts.
            phone.Host.OnMain(() => AppState.CurrentInstrumentInfo.ConnectionState = ConnectionState.Connecting);
            phone.Send("tap R10 Rover");
            Assert.Contains("Verbindung R10 Rover", phone.WaitFor("dialog:"));
            phone.Send("tap OK");
            phone.Host.OnMain(() => AppState.CurrentInstrumentInfo.ConnectionState = ConnectionState.Disconnecting);
            phone.Send("hold R10 Rover");
            Assert.Contains("R10 Rover", phone.WaitFor("dialog:"));
        }

        [Fact]
        public void ALostConnectionReconnectsAndTheAlertShowsOnce()
        {
            using var phone = Phone.Connected();
            phone.Send("back");
            // Emptying the device list makes the connected receiver vanish, which must start the
            // auto-connect loop.
            File.WriteAllText(phone.DevicesFile, "");
            phone.WaitFor("nicht mit dem Gerät");
            Assert.True(Manager(phone).IsAutoConnectRunning);
            phone.Send("menu");
            phone.Send("tap Empfängerverwaltung");
            // The reconnect alert appears as a popup over the receiver page.
            Assert.Contains("R10 Rover", phone.WaitFor("popup: (ConnectAlertPage)"));
            var attempts = FailedAttempts(phone);
            // While attempts keep failing, the same alert stays up rather than being shown again.
            // Within two seconds at most one further attempt is allowed, so retries are paced.
            WaitUntil(phone, () => FailedAttempts(phone) > attempts);
            Assert.Contains("popup: (ConnectAlertPage)", phone.Host.Screen());
            attempts = FailedAttempts(phone);
            Thread.Sleep(2000);
            Assert.InRange(FailedAttempts(phone) - attempts, 0, 1);

            // Restoring the device entry lets an attempt succeed: the survey page opens, the loop
            // ends and the alert disappears.
            File.WriteAllText(phone.DevicesFile, "R10 Rover;00:11:22:33:44:55\n");
            phone.WaitFor("SurveyPage");
            WaitUntil(phone, () => AppState.CurrentInstrumentInfo.IsInstrumentConnected && !DependencyService.Get<ReceiverManager>().IsAutoConnectRunning);
            Assert.DoesNotContain("ConnectAlertPage", phone.Host.Screen());
        }

        [Fact]
        public void CancellingTheReconnectStopsIt()
        {
            using var phone = Phone.Connected();
            phone.Send("back");
            File.WriteAllText(phone.DevicesFile, "");
            phone.WaitFor("nicht mit dem Gerät");
            phone.Send("menu");
            phone.Send("tap Empfängerverwaltung");
            phone.WaitFor("Abbrechen");
            // Cancel on the alert must bring AutoReconnectState to None and leave the receiver
            // disconnected.
            phone.Send("tap Abbrechen");
            WaitUntil(phone, () => DependencyService.Get<ReceiverManager>().AutoReconnectState == ReceiverManager.AutoConnectStates.None);
            Assert.False(Manager(phone).IsAutoConnectRunning);
            Assert.False(phone.Host.OnMain(() => AppState.CurrentInstrumentInfo.IsInstrumentConnected));
        }
    }
}
