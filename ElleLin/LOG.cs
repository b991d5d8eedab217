using System;
using System.IO;
using ElleLin.Models;
using Xamarin.Forms;

namespace ElleLin
{
    /// <summary>
    /// App log: appends to Trimble/ElleLin/ElleLin_Log.txt under the storage location; the log of
    /// the previous start is kept as ElleLin_Log.old.txt.
    /// </summary>
    public static class LOG
    {
        private static readonly object Sync = new object();
        private static IOsSpecific logRun;

        public static void d(string message) => Write("D", message);

        public static void i(string message) => Write("I", message);

        public static void e(string message) => Write("E", message);

        public static void e(string message, Exception exception) => Write("E", message + ": " + exception);

        private static void Write(string level, string message)
        {
            var line = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} {level} {message}";
            Console.Error.WriteLine(line);
            var osSpecific = DependencyService.Get<IOsSpecific>();
            var storage = osSpecific?.StorageLocation;
            if (string.IsNullOrEmpty(storage))
            {
                return;
            }

            lock (Sync)
            {
                try
                {
                    var file = Path.Combine(storage, "Trimble", "ElleLin", "ElleLin_Log.txt");
                    // The first line written in this run (each start of the activity registers a new
                    // IOsSpecific) moves the last run's log aside.
                    if (osSpecific != logRun)
                    {
                        logRun = osSpecific;
                        Directory.CreateDirectory(Path.GetDirectoryName(file));
                        if (File.Exists(file))
                        {
                            File.Copy(file, Path.ChangeExtension(file, ".old.txt"), true);
                            File.Delete(file);
                        }
                    }

                    File.AppendAllText(file, line + "\n");
                }
                catch (IOException)
                {
                }
            }
        }
    }
}
