/*
 * Checks text language, a developer setting kept across a restart, log rotation, Bluetooth
 * permission requests per API level, and answering a dialog by tapping its button. Each test
 * starts its own Phone and steers it with the same text commands as the other tests.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace ElleLin.Tests
{
    public class TextsAndSettingsTests
    {
        [Fact]
        public void TextsAreGermanByDefault()
        {
            using var phone = new Phone();
            phone.Send("back");
            // With no language given, the menu and the About page are in German.
            Assert.Contains("- Empfängerverwaltung\n", phone.Send("menu"));
            Assert.Contains("[Touch Dialog]", phone.Send("tap Über"));
        }

        [Theory]
        [InlineData("zh-TW")]
        [InlineData("zh-HK")]
        public void ChineseTextsForTaiwanAndHongKongWithGermanWhereTheyLackAKey(string language)
        {
            // For both locales the asserted screens mix texts: English menu entries and About, the
            // German Messung, and the settings label 設定.
            using var phone = new Phone(language: language);
            Assert.Contains("Sie haben noch keine Geräte verbunden", phone.Send("back"));
            var menu = phone.Send("menu");
            Assert.Contains("- Manage Receivers\n", menu);
            Assert.Contains("Messung\n", menu);
            Assert.Contains("[設定]", phone.Send("tap About"));
        }

        [Fact]
        public void DeveloperSettingIsKeptAfterARestart()
        {
            using var phone = new Phone();
            phone.Send("back");
            phone.Send("menu");
            phone.Send("tap Über");
            // Touch Dialog opens the developer settings, where tapping UsePhoneKeyboard switches
            // it off; after Restart it must still be off.
            phone.Send("tap Touch Dialog");
            Assert.Contains("Telefontastatur für die Texteingabe verwenden: off", phone.Send("tap UsePhoneKeyboard"));

            phone.Restart();
            phone.Send("back");
            phone.Send("menu");
            phone.Send("tap Über");
            Assert.Contains("Telefontastatur für die Texteingabe verwenden: off", phone.Send("tap Touch Dialog"));
        }

        [Fact]
        public void LogFileIsWrittenAndTheLastOneKeptAfterARestart()
        {
            using var phone = new Phone();
            var log = Path.Combine(phone.Storage, "Trimble", "ElleLin", "ElleLin_Log.txt");
            var firstLine = File.ReadLines(log).First();

            // Restart moves the previous log to ElleLin_Log.old.txt and begins a new one, so the
            // two first lines differ.
            phone.Restart();
            Assert.Equal(firstLine, File.ReadLines(Path.Combine(phone.Storage, "Trimble", "ElleLin", "ElleLin_Log.old.txt")).First());
            Assert.NotEqual(firstLine, File.ReadLines(log).First());
        }

        [Theory]
        [InlineData(30, "ACCESS_FINE_LOCATION, BLUETOOTH, BLUETOOTH_ADMIN\n")]
        [InlineData(31, "ACCESS_FINE_LOCATION, BLUETOOTH, BLUETOOTH_ADMIN, BLUETOOTH_SCAN, BLUETOOTH_CONNECT\n")]
        public void BluetoothPermissionRequestFollowsTheApiLevel(int apiLevel, string permissions)
        {
            // API level 31 adds BLUETOOTH_SCAN and BLUETOOTH_CONNECT to the three permissions
            // requested at level 30.
            using var phone = new Phone(apiLevel: apiLevel, start: false);
            var screen = phone.Start();
            // The request may already be on the start screen, or it may appear later.
            Assert.Contains("-- permission request: " + permissions, screen.Contains("BLUETOOTH") ? screen : phone.WaitFor("BLUETOOTH"));
        }

        [Fact]
        public void DialogIsAnsweredWithTap()
        {
            using var phone = new Phone();
            phone.Send("back");
            // Buttons appear in brackets in the screen text, so "[Sie erhalten" picks the dialog's
            // button. Tapping it switches Bluetooth on and returns to the receiver page.
            phone.Host.OnMain(() => Android.App.Host.BluetoothEnabled = false);
            Assert.Contains("== dialog: Dieses Gerät unterstützt kein Bluetooth ==", phone.Send("tap Suche nach Empfänger"));
            Assert.StartsWith("== Empfängerverwaltung", phone.Send("tap [Sie erhalten"));
            Assert.True(phone.Host.OnMain(() => Android.App.Host.BluetoothEnabled));
        }
    }
}
