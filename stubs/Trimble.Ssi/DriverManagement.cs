// Stand-in for the SDK's Trimble.Ssi.DriverManagement: the driver manager (licence check, driver
// registration, SDK log folder), the SDK version and the driver interface.
using System;
using System.IO;
using System.Reflection;
using Trimble.Licensing;
using Trimble.Ssi.Interfaces;

namespace Trimble.Ssi.DriverManagement
{
    /// <summary>
    /// The licence the application asks for (here, as the app's usings want it, beside DriverManager).
    /// </summary>
    public enum LicensingMode
    {
        FullLicense
    }

    public interface IDriverInformation
    {
        string DisplayName { get; }
    }

    public interface IDriver
    {
        IDriverInformation Information { get; }
        ISensor CreateSensor();
    }

    public class NewDriverEventArgs : EventArgs
    {
        public NewDriverEventArgs(IDriver driver)
        {
            Driver = driver;
        }

        public IDriver Driver { get; }
    }

    public static class DriverVersion
    {
        public static string SdkVersion => typeof(DriverVersion).Assembly.GetName().Version.ToString(3);
    }

    public abstract class DriverManagerBase
    {
        private static readonly object logLock = new object();

        /// <summary>
        /// Folder of the SDK's log files; empty: the SDK writes no log.
        /// </summary>
        public static string DriverLogFilePath { get; set; } = string.Empty;

        /// <summary>
        /// Appends a line to TPSDK_yyyyMMdd.log in DriverLogFilePath (nothing when that is empty).
        /// </summary>
        public static void WriteLog(string text)
        {
            string folder = DriverLogFilePath;
            if (string.IsNullOrEmpty(folder))
            {
                return;
            }
            try
            {
                lock (logLock)
                {
                    Directory.CreateDirectory(folder);
                    var now = DateTime.Now;
                    File.AppendAllText(Path.Combine(folder, $"TPSDK_{now:yyyyMMdd}.log"),
                        $"{now:yyyy-MM-dd HH:mm:ss.fff} {text}{Environment.NewLine}");
                }
            }
            catch (Exception)
            {
                // logging never breaks an operation
            }
        }
    }

    public class DriverManager : DriverManagerBase
    {
        private readonly LicensingMode licensingMode;
        private readonly string applicationId;

        public event EventHandler<NewDriverEventArgs> NewDriver;

        public event EventHandler<Exception> LicenseException;

        public DriverManager(LicensingMode licensingMode, string applicationId, Android.Content.Context context)
        {
            this.licensingMode = licensingMode;
            this.applicationId = applicationId;
            WriteLog($"DriverManager created (licensing {licensingMode}, application id {applicationId}), SDK {DriverVersion.SdkVersion}");
        }

        /// <summary>
        /// Registers the drivers of an assembly once the licence allows it. The licence of this
        /// stand-in is never granted: it always raises LicenseException and registers nothing.
        /// </summary>
        public void RegisterDriverAssembly(Assembly assembly)
        {
            string name = assembly?.GetName().Name;
            string message = $"No licence for application id '{applicationId}' ({licensingMode}): driver assembly '{name}' not registered";
            WriteLog("RegisterDriverAssembly refused: " + message);
            LicenseException?.Invoke(this, new Trimble.Licensing.LicenseException(message));
        }
    }
}
