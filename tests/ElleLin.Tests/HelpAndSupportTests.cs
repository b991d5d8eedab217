/*
 * Checks the help, contact, about and developer-settings screens and the support email they build.
 * Tests start a fresh phone, or one already on developer settings via DeveloperSettings, seed
 * files in the log folders and tap buttons. They then check the printed email or toast text, the
 * zip written to storage and what is left in the folders.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Xunit;

namespace ElleLin.Tests
{
    public class HelpAndSupportTests
    {
        /// <summary>
        /// The recipient text every feedback email screen is expected to show.
        /// </summary>
        const string Feedback = "email: to Herzlichen Glückwunsch, Sie verwenden Brimeto TDL App!";

        /// <summary>
        /// Reaches developer settings through About and its Touch Dialog entry; the caller owns the
        /// returned phone and disposes it.
        /// </summary>
        static Phone DeveloperSettings()
        {
            var phone = new Phone();
            phone.Send("back");
            phone.Send("menu");
            phone.Send("tap Über");
            phone.Send("tap Touch Dialog");
            return phone;
        }

        static string AppLogs(Phone phone) => Path.Combine(phone.Storage, "Trimble", "ElleLin");

        /// <summary>
        /// Creates the SDK log folder first, so tests can write into it and list it even before the
        /// SDK has logged.
        /// </summary>
        static string SdkLogs(Phone phone) => Directory.CreateDirectory(Path.Combine(phone.Storage, "TPSDKLogs")).FullName;

        [Fact]
        public void HelpAndFaqShowsTheEnglishFaq()
        {
            // Even with a zh-HK phone the FAQ opens in English.
            using var phone = new Phone(language: "zh-HK");
            phone.Send("back");
            phone.Send("menu");
            var screen = phone.Send("tap Help & FAQ");
            Assert.StartsWith("== Help & FAQ (FaqPage) ==\nElleLin help and FAQ\nHow do I connect a receiver?", screen);
        }

        [Fact]
        public void ContactAndFeedbackOpenAnEmailToTheFeedbackAddress()
        {
            using var phone = new Phone();
            phone.Send("back");
            phone.Send("menu");
            var contact = phone.Send("tap Kontaktieren Sie uns");
            Assert.Contains("<a href = \"mailto:Herzlichen Glückwunsch", contact);
            Assert.Contains("geographische Änderung\nNA hinzufügen\nEndbenutzerlizenzvereinbarung\nE-Mail hinzufügen\nAntenne\nAntenne hinzufügen\n", contact);
            // Tapping the mailto link opens the same feedback email.
            Assert.Contains(Feedback, phone.Send("tap mailto"));

            phone.Send("back");
            phone.Send("menu");
            Assert.Contains("; subject: Senden Sie uns BUG Report ElleLin; body: Senden Sie uns BUG Report ElleLin", phone.Send("tap Feedback senden"));
        }

        [Fact]
        public void AboutShowsTheVersionsAndOpensTheDeveloperSettings()
        {
            using var phone = new Phone();
            phone.Send("back");
            phone.Send("menu");
            var about = phone.Send("tap Über");
            Assert.Contains("ElleLin\n1.0.0\nTPSDK 1.0.0\n", about);
            var settings = phone.Send("tap Touch Dialog");
            Assert.Contains("Einstellungen für Entwickler\n", settings);
            Assert.Contains("TPSDK Protokollierung aktivieren: off\n", settings);
            Assert.Contains("[Senden Sie Protokolldatei]\n[Logdateien aus TDL löschen]\n[Logdateien aus dem TPSDK löschen]\n", settings);
        }

        [Fact]
        public void SendLogFileZipsTheLogsAndAttachesTheZip()
        {
            using var phone = DeveloperSettings();
            File.WriteAllText(Path.Combine(SdkLogs(phone), "TPSDK_20240101.log"), "sdk");
            var screen = phone.Send("tap Senden Sie Protokolldatei");
            var zip = Path.Combine(phone.Storage, "EmailSupportData.zip");
            Assert.Contains(Feedback, screen);
            Assert.Contains("Device: ElleLin Host Text Phone\n", screen);
            Assert.Contains("; attachments: " + zip + "\n", screen);
            Assert.DoesNotContain("NOTE", screen);
            using var archive = ZipFile.OpenRead(zip);
            // Both the app log and the seeded SDK log are zipped; names are sorted ordinally so
            // the comparison does not depend on entry order.
            Assert.Equal(new[] { "ElleLin_Log.txt", "TPSDK_20240101.log" }, archive.Entries.Select(e => e.Name).OrderBy(n => n, StringComparer.Ordinal));
        }

        [Fact]
        public void OverTwentyFourMiBOnlyTheAppLogIsAttached()
        {
            using var phone = DeveloperSettings();
            // A seeded Random fills 25 MiB with the same bytes every run, putting the logs over
            // the 24 MiB limit.
            var big = new byte[25 * 1024 * 1024];
            new Random(1).NextBytes(big);
            File.WriteAllBytes(Path.Combine(SdkLogs(phone), "TPSDK_20240101.log"), big);
            var screen = phone.Send("tap Senden Sie Protokolldatei");
            // Over the limit the email carries a note with the total size and file count, and
            // attaches only the app log instead of the zip.
            Assert.Contains("NOTE - Unable to attach logs!! (25.0Mb in 3 files)", screen);
            Assert.Contains("; attachments: " + Path.Combine(AppLogs(phone), "ElleLin_Log.txt") + "\n", screen);
        }

        [Fact]
        public void WithoutAMailAppNothingIsSentAndTheLogSaysSo()
        {
            using var phone = DeveloperSettings();
            // Set on the main thread, like other UI state, before the tap.
            phone.Host.OnMain(() => Android.App.Host.MailAppInstalled = false);
            Assert.DoesNotContain("email:", phone.Send("tap Senden Sie Protokolldatei"));
            // With no mail app no email screen appears; the failure is recorded only in the app
            // log.
            Assert.Contains(" E Unable to Send Email.", File.ReadAllText(Path.Combine(AppLogs(phone), "ElleLin_Log.txt")));
        }

        [Fact]
        public void DeleteButtonsEmptyTheLogFoldersAndSaySo()
        {
            using var phone = DeveloperSettings();
            File.WriteAllText(Path.Combine(SdkLogs(phone), "TPSDK_20240101.log"), "sdk");
            Assert.Contains("-- toast: TDL log files deleted", phone.Send("tap Logdateien aus TDL löschen"));
            Assert.Empty(Directory.GetFiles(AppLogs(phone)));
            Assert.Contains("-- toast: TPSDK log files deleted", phone.Send("tap Logdateien aus dem TPSDK löschen"));
            Assert.Empty(Directory.GetFiles(SdkLogs(phone)));
        }

        [Fact]
        public void SdkWritesItsLogFilesOnlyWithTpsdkLoggingOn()
        {
            using var phone = DeveloperSettings();
            Assert.Empty(Directory.GetFiles(SdkLogs(phone)));
            // The toggle must be followed by a restart before the SDK writes its log, so exactly
            // one TPSDK_*.log is expected then.
            phone.Send("tap TpsdkLogging");
            phone.Restart();
            Assert.Single(Directory.GetFiles(SdkLogs(phone), "TPSDK_*.log"));
        }
    }
}
