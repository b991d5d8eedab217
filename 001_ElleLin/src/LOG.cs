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
        private static string logFile;

        public static void d(string message) => Write("D", message);

        public static void i(string message) => Write("I", message);

        public static void e(string message) => Write("E", message);

        public static void e(string message, Exception exception) => Write("E", message + ": " + exception);

        private static void Write(string level, string message)
        {
            var line = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} {level} {message}";
            Console.Error.WriteLine(line);
            var storage = DependencyService.Get<IOsSpecific>()?.StorageLocation;
            if (string.IsNullOrEmpty(storage))
            {
                return;
            }

            lock (Sync)
            {
                try
                {
                    var file = Path.Combine(storage, "Trimble", "ElleLin", "ElleLin_Log.txt");
                    // The first line written to a log file in this run moves the last run's log aside.
                    if (file != logFile)
                    {
                        logFile = file;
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
