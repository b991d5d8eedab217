/*
 * Drives the receiver file screens through a scripted phone and checks both what the screen shows
 * and what is left on disk. Each test seeds the receiver's files folder through Phone.Connected,
 * opens a menu page with Open, then sends taps, holds and backs. It waits for texts because the
 * app reacts asynchronously. Long deletions and shares run on a background Task so that a later
 * back can cancel them while they are still running. Some steps read the live view model or
 * instrument state through Host.OnMain.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ElleLin.Models;
using ElleLin.ViewModels;
using Xamarin.Forms;
using Xunit;

namespace ElleLin.Tests
{
    public class FilesTests
    {
        /// <summary>
        /// The confirm button label; tests wait for it to appear and then tap it to accept each
        /// dialog.
        /// </summary>
        const string Yes = "Sie erhalten";

        /// <summary>
        /// The receiver's folder is keyed by its address written with dashes; the seeded files live
        /// in its files subfolder.
        /// </summary>
        static string Files(Phone phone) => Path.Combine(phone.Receivers, "00-11-22-33-44-55", "files");

        /// <summary>
        /// Back and menu first, so the page opens from the flyout whatever screen was showing;
        /// returns the first screen that contains waitFor.
        /// </summary>
        static string Open(Phone phone, string menuItem, string waitFor)
        {
            phone.Send("back");
            phone.Send("menu");
            phone.Send("tap " + menuItem);
            return phone.WaitFor(waitFor);
        }

        [Fact]
        public void FileManagerListsNewestFirstAndDeletesTheSelectedFiles()
        {
            using var phone = Phone.Connected("free_memory=1047576\n", "", ("A.txt", new string('a', 2000)), ("B.txt", "b"), ("C.txt", "cc"));
            // Write times B (March) > C (February) > A (January) give the expected order B, C, A.
            File.SetLastWriteTime(Path.Combine(Files(phone), "A.txt"), new DateTime(2024, 1, 1));
            File.SetLastWriteTime(Path.Combine(Files(phone), "B.txt"), new DateTime(2024, 3, 1));
            File.SetLastWriteTime(Path.Combine(Files(phone), "C.txt"), new DateTime(2024, 2, 1));
            var screen = Open(phone, "Dateimanager", "A.txt");
            Assert.Contains("verfügbarer Speicher\n1023 KB\n- B.txt", screen);
            Assert.True(screen.IndexOf("- B.txt") < screen.IndexOf("- C.txt") && screen.IndexOf("- C.txt") < screen.IndexOf("- A.txt"), screen);
            // The text after A.txt's date label must carry the year it was set to.
            Assert.Contains("2024", screen.Split("- A.txt\n  Datum\n")[1].Split('\n')[0]);

            phone.Send("tap A.txt");
            phone.Send("tap B.txt");
            // The second tap on B.txt deselects it, so only A.txt is deleted and B and C stay.
            phone.Send("tap B.txt");
            phone.Send("tap ic_delete");
            phone.WaitFor(Yes);
            screen = phone.Send("tap " + Yes);
            // Send may return before the list refreshes; if so, wait for the new free memory.
            screen = screen.Contains("1 MB") ? screen : phone.WaitFor("1 MB");
            Assert.DoesNotContain("A.txt", screen);
            Assert.Equal(new[] { "B.txt", "C.txt" }, Directory.GetFiles(Files(phone)).Select(Path.GetFileName).OrderBy(n => n));
        }

        [Fact]
        public void HoldingDeleteDeletesAllFilesAndBackCancelsIt()
        {
            // Sixty one-byte files give a deletion long enough to interrupt partway.
            using var phone = Phone.Connected("", "", Enumerable.Range(0, 60).Select(i => ($"F{i:00}.txt", "x")).ToArray());
            Open(phone, "Dateimanager", "F59.txt");
            phone.Send("hold ic_delete");
            phone.WaitFor("Alle Dateien löschen");
            // The confirming tap blocks while the deletion runs, so it runs on a Task so that back
            // can be sent meanwhile.
            var delete = Task.Run(() => phone.Send("tap " + Yes));
            phone.WaitFor("Dateien löschen: ");
            // Back is sent only after at least one file is gone, so the range 1 to 59 proves the
            // deletion was cancelled partway.
            ReceiverTests.WaitUntil(phone, () => Directory.GetFiles(Files(phone)).Length < 60);
            phone.Send("back");
            delete.Wait();
            var left = Directory.GetFiles(Files(phone)).Length;
            Assert.InRange(left, 1, 59);
            Assert.Contains("(ReceiverFilesPage)", phone.WaitFor("F59.txt"));

            phone.Send("hold ic_delete");
            phone.WaitFor("Alle Dateien löschen");
            phone.Send("tap " + Yes);
            // Over both runs the sixty one-byte files are all removed, and the test expects free
            // memory to reach 60 B.
            phone.WaitFor("verfügbarer Speicher\n60 B");
            Assert.Empty(Directory.GetFiles(Files(phone)));
        }

        [Fact]
        public void FileManagerIsEmptyWithoutAReceiverAndShowsAFailingSync()
        {
            using var phone = Phone.Connected("", "", ("A.txt", "a"));
            phone.Send("back");
            // Holding the receiver and confirming disconnects it before the file manager is
            // opened.
            phone.Send("hold R10 Rover");
            phone.WaitFor(Yes);
            phone.Send("tap " + Yes);
            phone.WaitFor("nicht mit dem Gerät");
            phone.Send("menu");
            var screen = phone.Send("tap Dateimanager");
            Assert.Contains("(ReceiverFilesPage)", screen);
            Assert.DoesNotContain("A.txt", screen);
            Assert.DoesNotContain("ic_delete", screen);

            phone.Send("back");
            phone.Send("tap R10 Rover");
            phone.WaitFor("SurveyPage");
            // Prepare and Finalize with the same name bracket the navigation and the dropped
            // connection; the finally makes Finalize run even if the wait throws.
            phone.Host.OnMain(() => { _ = Instrument.syncArtefact.PrepareAsyncMethod("other", null); });
            try
            {
                phone.Send("back");
                phone.Send("menu");
                phone.Send("tap Dateimanager");
                // An empty devices file drops the receiver, and the test waits until the
                // instrument reports it is disconnected.
                File.WriteAllText(phone.DevicesFile, "");
                ReceiverTests.WaitUntil(phone, () => !AppState.CurrentInstrument.IsConnected);
            }
            finally
            {
                phone.Host.OnMain(() => { _ = Instrument.syncArtefact.FinalizeAsyncMethod("other", null); });
            }
            phone.WaitFor("toast: Syncronisation fehlgeschlagen");
            // With no receiver the free memory reads "--" rather than a size.
            Assert.Contains("verfügbarer Speicher\n--", phone.WaitFor("--"));
            // Restores the device line and waits for reconnection so the test ends with the
            // receiver connected.
            File.WriteAllText(phone.DevicesFile, "R10 Rover;00:11:22:33:44:55\n");
            ReceiverTests.WaitUntil(phone, () => AppState.CurrentInstrument.IsConnected);
        }

        [Fact]
        public void SharingCopiesTheSelectedFilesIntoTempLeavesOutAFailedCopyAndBackCancelsTheRest()
        {
            // 16 << 20 = 16777216 characters per file, so copying D and E lasts long enough for
            // back to catch it.
            var big = new string('d', 16 << 20);
            using var phone = Phone.Connected("", "", ("A.txt", "alpha"), ("B.txt", "b"), ("C.txt", "c"), ("D.txt", big), ("E.txt", big));
            // Reads the view model of the page on top of the navigation stack.
            EmailDataFilesViewModel Shown() => (EmailDataFilesViewModel)((NavigationPage)Application.Current.MainPage).Navigation.NavigationStack.Last().BindingContext;
            Open(phone, "Daten freigeben", "C.txt");
            Assert.Contains("toast: Bitte wählen Sie zuerst mindestens eine Datei aus", phone.Send("tap ShareButton"));

            phone.Send("tap A.txt");
            phone.Send("tap C.txt");
            // C.txt is selected but removed from disk, so its copy fails and only A.txt reaches
            // the share sheet.
            File.Delete(Path.Combine(Files(phone), "C.txt"));
            var screen = phone.Send("tap ShareButton");
            screen = screen.Contains("share sheet") ? screen : phone.WaitFor("share sheet");
            var temp = Path.Combine(phone.Storage, "Temp");
            Assert.Contains("share sheet: E-Mail ElleLin: " + Path.Combine(temp, "A.txt") + "\n", screen);
            Assert.Equal("alpha", File.ReadAllText(Path.Combine(temp, "A.txt")));
            Assert.False(File.Exists(Path.Combine(temp, "C.txt")));
            // Sharing clears every selection.
            Assert.DoesNotContain(phone.Host.OnMain(() => Shown().AvailableReceiverFiles.ToList()), f => f.IsSelected);

            phone.Send("tap D.txt");
            phone.Send("tap E.txt");
            // Runs on a Task because the tap blocks while the copy runs.
            var share = Task.Run(() => phone.Send("tap ShareButton"));
            phone.WaitFor("Kataloge importieren");
            var back = phone.Send("back");
            ReceiverTests.WaitUntil(phone, () => !Shown().Running);
            Assert.DoesNotContain("share sheet", share.Result + back + phone.Host.TakeScreen());
            var second = new FileInfo(Path.Combine(temp, "E.txt"));
            // E.txt must be missing or shorter than its source: a cancelled copy leaves no
            // complete file.
            Assert.False(second.Exists && second.Length == big.Length);
        }

        [Fact]
        public void SizesShowInWholeBytesKilobytesOrMegabytes()
        {
            // 3221225472 = 3 × 1024³ shows as 3072 MB, so MB is the largest unit.
            using var phone = Phone.Connected("free_memory=3221225472\n", "",
                ("a", new string('x', 1023)), ("b", new string('x', 1024)), ("c", new string('x', 1048575)), ("d", new string('x', 1048576)));
            var screen = Open(phone, "Dateimanager", "- d");
            Assert.Contains("verfügbarer Speicher\n3072 MB", screen);
            var lines = screen.Split('\n');
            // The size sits four lines below each name. 1048575 gives 1023 KB, not 1 MB, so sizes
            // are cut down, not rounded.
            Assert.Equal(new[] { "1023 B", "1 KB", "1023 KB", "1 MB" }, new[] { "- a", "- b", "- c", "- d" }.Select(n => lines[Array.IndexOf(lines, n) + 4].Trim()));
        }
    }
}
