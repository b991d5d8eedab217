// Stand-in for an R-series receiver as the SDK's sensor shows it (a device: a plain stand-in). Every
// answer is computed from the receiver's folder $ELLELIN_RECEIVERS/<address with ':' as '-'>
// (default ./elleLin-run/receivers):
//   receiver.txt    key=value lines: free_memory (bytes), installed_memory (bytes), battery (percent),
//                   charging (0/1), data_logging (0/1), firmware_update (0/1)
//   satellites.txt  one satellite a line: type prn azimuth elevation snr1 snr2 snr5 used(0/1)
//   files/          the receiver's files; data logging writes LOG_yyyyMMdd_HHmmss.txt there
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Trimble.Ssi.Connection;
using Trimble.Ssi.DriverManagement;
using Trimble.Ssi.Interfaces;
using Trimble.Ssi.Interfaces.Gnss.ReceiverFiles;
using Trimble.Ssi.Interfaces.Gnss.Satellites;

namespace Trimble.Ssi.Driver.CarpoBased.Driver.RSeries.Android
{
    public class RSeriesSensor : ISensor, ISatellites, IReceiverFiles, IDataLogging
    {
        private const int PollMilliseconds = 1000;
        private const int DeleteDelayMilliseconds = 100;
        private const int CopyChunk = 32 * 1024;
        private const int CopyDelayMilliseconds = 5;

        private readonly object sync = new object();
        private ConnectionState connectionState = ConnectionState.Disconnected;
        private ICommunicator communicator;
        private string folder;
        private Thread pollThread;
        private ManualResetEventSlim stopPolling;
        private Dictionary<string, string> settings = new Dictionary<string, string>();
        private IReadOnlyList<ISatellite> satellites = new List<ISatellite>();
        private int batteryLevel;
        private bool batteryCharging;

        // data logging
        private StreamWriter logWriter;
        private string logPath;
        private double logElevationMask;
        private int logInterval;
        private DateTime lastLogLine;

        public event EventHandler ConnectionStateChanged;
        public event EventHandler BatteryChanged;
        public event EventHandler SatellitesChanged;
        public event EventHandler<DeleteFilesProgressEventArgs> DeleteFilesProgress;
        public event EventHandler<FileImportProgressEventArgs> FileImportProgress;

        /// <summary>
        /// The receiver's folder in $ELLELIN_RECEIVERS (default ./elleLin-run/receivers).
        /// </summary>
        private static string FolderOf(string address)
        {
            string dir = Environment.GetEnvironmentVariable("ELLELIN_RECEIVERS");
            if (string.IsNullOrEmpty(dir))
            {
                dir = Path.Combine("elleLin-run", "receivers");
            }
            return Path.GetFullPath(Path.Combine(dir, address.Replace(':', '-')));
        }

        #region Connection

        public ConnectionState ConnectionState
        {
            get { lock (sync) return connectionState; }
        }

        private void SetState(ConnectionState state)
        {
            lock (sync)
            {
                if (connectionState == state)
                {
                    return;
                }
                connectionState = state;
            }
            ConnectionStateChanged?.Invoke(this, EventArgs.Empty);
        }

        private class BluetoothSocketSettings : IConnectionParameterBluetoothSocketSettings
        {
            public ICommunicator Communicator { get; set; }
        }

        public IEnumerable<IConnectionParameter> GetConnectionParameters(ConnectionType connectionType)
        {
            return new IConnectionParameter[] { new BluetoothSocketSettings() };
        }

        public void Connect(ConnectionType connectionType, IEnumerable<IConnectionParameter> parameters)
        {
            var comm = parameters.OfType<IConnectionParameterBluetoothSocketSettings>().First().Communicator;
            SetState(ConnectionState.Connecting);
            DriverManagerBase.WriteLog("Connect " + comm.Address);
            try
            {
                comm.Open();
                string dir = FolderOf(comm.Address);
                if (!Directory.Exists(dir))
                {
                    throw new SsiException("No receiver answers at " + comm.Address);
                }
                lock (sync)
                {
                    communicator = comm;
                    folder = dir;
                    settings = ReadSettings();
                    batteryLevel = Battery(settings);
                    batteryCharging = Flag(settings, "charging", false);
                    satellites = ReadSatellites();
                }
                SetState(ConnectionState.Connected);
                DriverManagerBase.WriteLog("Connected " + comm.Address);
            }
            catch (Exception ex)
            {
                comm.Close();
                SetState(ConnectionState.Disconnected);
                DriverManagerBase.WriteLog("Connect failed " + comm.Address + ": " + ex.Message);
                throw ex as SsiException ?? new SsiException("Connect failed: " + ex.Message, ex);
            }

            stopPolling = new ManualResetEventSlim(false);
            pollThread = new Thread(Poll) { IsBackground = true, Name = "RSeries poll " + comm.Address };
            pollThread.Start();
        }

        public void Disconnect()
        {
            lock (sync)
            {
                if (connectionState == ConnectionState.Disconnected || connectionState == ConnectionState.Disconnecting)
                {
                    return;
                }
            }
            SetState(ConnectionState.Disconnecting);
            DriverManagerBase.WriteLog("Disconnect " + communicator.Address);
            stopPolling.Set();
            pollThread.Join(5000);
            lock (sync)
            {
                CloseLog();
                satellites = new List<ISatellite>();
            }
            communicator.Close();
            SatellitesChanged?.Invoke(this, EventArgs.Empty);
            SetState(ConnectionState.Disconnected);
            DriverManagerBase.WriteLog("Disconnected");
        }

        /// <summary>
        /// About once a second: the link, the battery, the satellites and the data log.
        /// </summary>
        private void Poll()
        {
            while (!stopPolling.Wait(PollMilliseconds))
            {
                try
                {
                    if (!communicator.IsConnected)
                    {
                        lock (sync)
                        {
                            CloseLog();
                        }
                        DriverManagerBase.WriteLog("Connection lost " + communicator.Address);
                        SetState(ConnectionState.ConnectionLost);
                        return;
                    }

                    bool batteryChanged = false, satellitesChanged = false;
                    lock (sync)
                    {
                        settings = ReadSettings();
                        int level = Battery(settings);
                        bool charging = Flag(settings, "charging", false);
                        batteryChanged = level != batteryLevel || charging != batteryCharging;
                        batteryLevel = level;
                        batteryCharging = charging;

                        var sats = ReadSatellites();
                        if (!sats.SequenceEqual(satellites))
                        {
                            satellites = sats;
                            satellitesChanged = true;
                        }

                        if (logWriter != null && DateTime.Now - lastLogLine >= TimeSpan.FromSeconds(logInterval) - TimeSpan.FromMilliseconds(100))
                        {
                            WriteLogLine();
                        }
                    }
                    if (batteryChanged)
                    {
                        BatteryChanged?.Invoke(this, EventArgs.Empty);
                    }
                    if (satellitesChanged)
                    {
                        SatellitesChanged?.Invoke(this, EventArgs.Empty);
                    }
                }
                catch (Exception ex)
                {
                    DriverManagerBase.WriteLog("Poll: " + ex.Message);
                }
            }
        }

        private void RequireConnected()
        {
            if (ConnectionState != ConnectionState.Connected)
            {
                throw new SsiException("Receiver not connected");
            }
        }

        #endregion

        #region Receiver properties

        private string SettingsFile => Path.Combine(folder, "receiver.txt");
        private string FilesFolder => Path.Combine(folder, "files");

        private Dictionary<string, string> ReadSettings()
        {
            var result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            if (File.Exists(SettingsFile))
            {
                foreach (var line in File.ReadAllLines(SettingsFile))
                {
                    int eq = line.IndexOf('=');
                    if (eq > 0)
                    {
                        result[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Sets one key of receiver.txt, keeping the other lines as they are.
        /// </summary>
        private void WriteSetting(string key, string value)
        {
            var lines = File.Exists(SettingsFile) ? File.ReadAllLines(SettingsFile).ToList() : new List<string>();
            int index = lines.FindIndex(l => l.Contains('=') && l.Substring(0, l.IndexOf('=')).Trim().Equals(key, StringComparison.OrdinalIgnoreCase));
            if (index >= 0)
            {
                lines[index] = key + "=" + value;
            }
            else
            {
                lines.Add(key + "=" + value);
            }
            File.WriteAllLines(SettingsFile, lines);
            settings[key] = value;
        }

        private static ulong Number(Dictionary<string, string> values, string key, ulong fallback)
        {
            return values.TryGetValue(key, out var text) && ulong.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var n) ? n : fallback;
        }

        private static bool Flag(Dictionary<string, string> values, string key, bool fallback)
        {
            return values.TryGetValue(key, out var text) ? text == "1" : fallback;
        }

        private static int Battery(Dictionary<string, string> values)
        {
            return (int)Math.Min(100, Number(values, "battery", 100));
        }

        public ulong InstalledMemory
        {
            get
            {
                lock (sync)
                {
                    RequireConnected();
                    return Number(settings, "installed_memory", 0);
                }
            }
        }

        public bool FirmwareUpdateRecommended
        {
            get { lock (sync) return Flag(settings, "firmware_update", false); }
        }

        public int BatteryLevel
        {
            get { lock (sync) return batteryLevel; }
        }

        public bool BatteryCharging
        {
            get { lock (sync) return batteryCharging; }
        }

        public IDataLogging DataLogging
        {
            get { lock (sync) return Flag(settings, "data_logging", true) ? this : null; }
        }

        public ISatellites Satellites => this;

        public IReceiverFiles ReceiverFiles => this;

        #endregion

        #region Satellites

        /// <summary>A record: two readings of the same satellite with the same values are equal.</summary>
        private record Satellite(SatelliteType Type, int Prn, double Azimuth, double Elevation,
            double Snr1, double Snr2, double Snr5, SatelliteFlags Flags) : ISatellite;

        public IReadOnlyList<ISatellite> Current
        {
            get { lock (sync) return satellites; }
        }

        /// <summary>
        /// satellites.txt: "type prn azimuth elevation snr1 snr2 snr5 used" a line; an unknown type is
        /// Other; lines that do not parse are skipped.
        /// </summary>
        private List<ISatellite> ReadSatellites()
        {
            var list = new List<ISatellite>();
            string path = Path.Combine(folder, "satellites.txt");
            var lines = File.Exists(path) ? File.ReadAllLines(path) : new string[0];
            foreach (var line in lines)
            {
                var parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length < 8)
                {
                    continue;
                }
                var n = new double[6];
                bool ok = int.TryParse(parts[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out int prn);
                for (int i = 0; i < 6 && ok; i++)
                {
                    ok = double.TryParse(parts[i + 2], NumberStyles.Float, CultureInfo.InvariantCulture, out n[i]);
                }
                if (!ok)
                {
                    continue;
                }
                if (!Enum.TryParse(parts[0], true, out SatelliteType type) || !Enum.IsDefined(typeof(SatelliteType), type))
                {
                    type = SatelliteType.Other;
                }
                list.Add(new Satellite(type, prn, n[0], n[1], n[2], n[3], n[4], n[5] != 0 ? SatelliteFlags.Used : SatelliteFlags.None));
            }
            return list;
        }

        #endregion

        #region Receiver files

        private class ReceiverFile : IReceiverFile
        {
            public string FileName { get; set; }
            public DateTime Created { get; set; }
            public ulong Size { get; set; }
        }

        private List<FileInfo> FileInfos()
        {
            var dir = new DirectoryInfo(FilesFolder);
            return dir.Exists ? dir.GetFiles().OrderBy(f => f.Name, StringComparer.Ordinal).ToList() : new List<FileInfo>();
        }

        public ulong FreeMemory
        {
            get
            {
                lock (sync)
                {
                    RequireConnected();
                    return Number(settings, "free_memory", 0);
                }
            }
        }

        public IEnumerable<IReceiverFile> GetFiles()
        {
            lock (sync)
            {
                RequireConnected();
                DriverManagerBase.WriteLog("List files");
                return FileInfos().Select(f => (IReceiverFile)new ReceiverFile
                {
                    FileName = f.Name,
                    Created = f.LastWriteTime,
                    Size = (ulong)f.Length
                }).ToList();
            }
        }

        /// <summary>
        /// Deletes one file (not the one being logged); its size is added to free_memory.
        /// </summary>
        private bool Delete(string name)
        {
            var info = new FileInfo(Path.Combine(FilesFolder, Path.GetFileName(name ?? string.Empty)));
            if (!info.Exists || (logPath != null && info.FullName == Path.GetFullPath(logPath)))
            {
                return false;
            }
            ulong size = (ulong)info.Length;
            info.Delete();
            WriteSetting("free_memory", (Number(settings, "free_memory", 0) + size).ToString(CultureInfo.InvariantCulture));
            DriverManagerBase.WriteLog($"Deleted file {info.Name} ({size} bytes)");
            return true;
        }

        public bool DeleteFile(IReceiverFile file)
        {
            lock (sync)
            {
                RequireConnected();
                return Delete(file?.FileName);
            }
        }

        public bool DeleteAllFiles(CancellationToken cancel)
        {
            List<FileInfo> files;
            lock (sync)
            {
                RequireConnected();
                files = FileInfos();
            }
            DriverManagerBase.WriteLog($"Delete all files ({files.Count})");
            for (int i = 0; i < files.Count; i++)
            {
                if (cancel.IsCancellationRequested)
                {
                    DriverManagerBase.WriteLog("Delete all files cancelled");
                    return false;
                }
                lock (sync)
                {
                    RequireConnected();
                    Delete(files[i].Name);
                }
                DeleteFilesProgress?.Invoke(this, new DeleteFilesProgressEventArgs((i + 1) * 100 / files.Count));
                Thread.Sleep(DeleteDelayMilliseconds);
            }
            return !cancel.IsCancellationRequested || files.Count == 0;
        }

        public bool ImportFile(IReceiverFile file, string targetFolder, CancellationToken cancel)
        {
            string source, target;
            lock (sync)
            {
                RequireConnected();
                source = Path.Combine(FilesFolder, Path.GetFileName(file?.FileName ?? string.Empty));
                if (file == null || !File.Exists(source))
                {
                    DriverManagerBase.WriteLog("Import: no file " + file?.FileName);
                    return false;
                }
            }
            Directory.CreateDirectory(targetFolder);
            target = Path.Combine(targetFolder, Path.GetFileName(source));
            DriverManagerBase.WriteLog($"Import {file.FileName} to {targetFolder}");
            bool done = false;
            try
            {
                using (var input = new FileStream(source, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (var output = new FileStream(target, FileMode.Create, FileAccess.Write))
                {
                    long total = Math.Max(1, input.Length);
                    var buffer = new byte[CopyChunk];
                    int read, lastPercent = -1;
                    while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        if (cancel.IsCancellationRequested || ConnectionState != ConnectionState.Connected)
                        {
                            DriverManagerBase.WriteLog("Import cancelled: " + file.FileName);
                            return false;
                        }
                        output.Write(buffer, 0, read);
                        int percent = (int)(output.Length * 100 / total);
                        if (percent != lastPercent)
                        {
                            lastPercent = percent;
                            FileImportProgress?.Invoke(this, new FileImportProgressEventArgs(percent));
                        }
                        Thread.Sleep(CopyDelayMilliseconds);
                    }
                    if (lastPercent != 100)
                    {
                        FileImportProgress?.Invoke(this, new FileImportProgressEventArgs(100));
                    }
                }
                done = true;
                return true;
            }
            finally
            {
                if (!done && File.Exists(target))
                {
                    File.Delete(target);
                }
            }
        }

        #endregion

        #region Data logging

        public bool IsLogging
        {
            get { lock (sync) return logWriter != null; }
        }

        public void StartLogging(double antennaHeight, double elevationMask, int intervalSeconds)
        {
            lock (sync)
            {
                RequireConnected();
                if (!Flag(settings, "data_logging", true))
                {
                    throw new SsiException("The receiver cannot log data");
                }
                if (logWriter != null)
                {
                    throw new SsiException("The receiver is already logging");
                }
                Directory.CreateDirectory(FilesFolder);
                var now = DateTime.Now;
                string name = $"LOG_{now:yyyyMMdd_HHmmss}";
                string path = Path.Combine(FilesFolder, name + ".txt");
                for (int i = 2; File.Exists(path); i++)
                {
                    path = Path.Combine(FilesFolder, $"{name}_{i}.txt");
                }
                logInterval = Math.Max(1, intervalSeconds);
                logElevationMask = elevationMask;
                logPath = path;
                logWriter = new StreamWriter(new FileStream(path, FileMode.CreateNew, FileAccess.Write, FileShare.ReadWrite), new UTF8Encoding(false)) { AutoFlush = true };
                logWriter.WriteLine("receiver=" + communicator.Address);
                logWriter.WriteLine("started=" + now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
                logWriter.WriteLine("antenna_height=" + antennaHeight.ToString(CultureInfo.InvariantCulture));
                logWriter.WriteLine("elevation_mask=" + elevationMask.ToString(CultureInfo.InvariantCulture));
                logWriter.WriteLine("interval=" + logInterval.ToString(CultureInfo.InvariantCulture));
                WriteLogLine();
                DriverManagerBase.WriteLog($"Start logging {Path.GetFileName(path)} (antenna height {antennaHeight.ToString(CultureInfo.InvariantCulture)}, elevation mask {elevationMask.ToString(CultureInfo.InvariantCulture)}, interval {logInterval} s)");
            }
        }

        /// <summary>
        /// One line a logging interval: the time, the satellites seen and those used above the mask.
        /// </summary>
        private void WriteLogLine()
        {
            lastLogLine = DateTime.Now;
            int seen = satellites.Count;
            int used = satellites.Count(s => s.Flags.HasFlag(SatelliteFlags.Used) && s.Elevation >= logElevationMask);
            logWriter.WriteLine($"{lastLogLine.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)} seen={seen} used={used}");
        }

        public void StopLogging()
        {
            lock (sync)
            {
                CloseLog();
            }
        }

        /// <summary>
        /// Closes the data log (if one is open); its size is taken from free_memory.
        /// </summary>
        private void CloseLog()
        {
            if (logWriter == null)
            {
                return;
            }
            logWriter.WriteLine("stopped=" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
            logWriter.Dispose();
            logWriter = null;
            ulong size = (ulong)new FileInfo(logPath).Length;
            ulong free = Number(settings, "free_memory", 0);
            WriteSetting("free_memory", (free > size ? free - size : 0).ToString(CultureInfo.InvariantCulture));
            DriverManagerBase.WriteLog($"Stop logging {Path.GetFileName(logPath)} ({size} bytes)");
            logPath = null;
        }

        #endregion
    }
}
