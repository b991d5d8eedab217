using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using Trimble.Ssi.Connection;
using Trimble.Ssi.Interfaces;
using Trimble.Ssi.Interfaces.Gnss.ReceiverFiles;
using Trimble.Ssi.Interfaces.Gnss.Satellites;

namespace ElleLin.Models
{
    /// <summary>
    /// Lets one SDK operation run at a time. Every PrepareAsyncMethod is paired with a
    /// FinalizeAsyncMethod of the same name, which hands the turn on.
    /// </summary>
    public class SyncArtefact
    {
        private readonly SemaphoreSlim gate = new SemaphoreSlim(1, 1);
        private readonly List<(string Name, Task Turn)> turns = new List<(string, Task)>();

        public Task PrepareAsyncMethod(string name, object arg)
        {
            LOG.d("SDK " + name + " (" + arg + ")");
            lock (turns)
            {
                var turn = gate.WaitAsync();
                turns.Add((name, turn));
                return turn;
            }
        }

        public async Task FinalizeAsyncMethod(string name, object result)
        {
            Task turn;
            lock (turns)
            {
                int i = turns.FindIndex(t => t.Name == name);
                turn = turns[i].Turn;
                turns.RemoveAt(i);
            }
            // ReceiverManager does not await its prepare: the turn may not have come yet
            await turn;
            gate.Release();
            LOG.d("SDK " + name + " done (" + result + ")");
        }
    }

    /// <summary>
    /// The app's wrapper of an SDK sensor (a connected receiver): connection, battery, files,
    /// satellites and data logging.
    /// </summary>
    public class Instrument : INotifyPropertyChanged, IDisposable
    {
        public static readonly SyncArtefact syncArtefact = new SyncArtefact();

        private readonly ISensor sensor;
        private CancellationTokenSource deleteAllCancel;
        private CancellationTokenSource copyCancel;

        public event PropertyChangedEventHandler PropertyChanged;
        public event EventHandler<DeleteFilesProgressEventArgs> OnReceiverFilesDeleteFilesProgress;
        public event EventHandler<FileImportProgressEventArgs> OnReceiverFilesFileImportProgress;

        /// <summary>
        /// Raised (on an SDK thread) when the receiver's satellites changed; read them from Satellites.
        /// </summary>
        public event EventHandler SatellitesChanged;

        public Instrument(string name, ISensor sensor)
        {
            Name = name;
            this.sensor = sensor;
            sensor.ConnectionStateChanged += SensorOnConnectionStateChanged;
            sensor.BatteryChanged += SensorOnBatteryChanged;
            sensor.Satellites.SatellitesChanged += SensorOnSatellitesChanged;
            sensor.ReceiverFiles.DeleteFilesProgress += SensorOnDeleteFilesProgress;
            sensor.ReceiverFiles.FileImportProgress += SensorOnFileImportProgress;
        }

        public string Name { get; }

        #region Connection

        public ConnectionState ConnectionState => sensor.ConnectionState;

        public bool IsConnected => ConnectionState == ConnectionState.Connected;

        public bool IsDisconnected => ConnectionState == ConnectionState.Disconnected || ConnectionState == ConnectionState.Incompatible;

        public bool SupportsDataLogging => IsConnected && sensor.DataLogging != null;

        public IEnumerable<IConnectionParameter> GetConnectionParameters(ConnectionType connectionType)
        {
            return sensor.GetConnectionParameters(connectionType);
        }

        /// <summary>
        /// Connects and calls back true; false when the connect failed, and also when the receiver is
        /// connected but cannot log data (the caller then disconnects it).
        /// </summary>
        public void Connect(ConnectionType connectionType, IConnectionParameter[] parameters, Action<bool> callback)
        {
            bool connected = false;
            syncArtefact.PrepareAsyncMethod(nameof(Connect), connectionType).GetAwaiter().GetResult();
            try
            {
                sensor.Connect(connectionType, parameters);
                connected = SupportsDataLogging;
            }
            catch (Exception ex)
            {
                LOG.e("Connect " + Name, ex);
            }
            finally
            {
                syncArtefact.FinalizeAsyncMethod(nameof(Connect), connected).GetAwaiter().GetResult();
            }
            callback?.Invoke(connected);
            if (connected)
            {
                // the first battery reading is news to whoever follows the current instrument
                OnPropertyChanged(nameof(BatteryLevel));
            }
        }

        public void Disconnect()
        {
            try
            {
                sensor.Disconnect();
            }
            catch (Exception ex)
            {
                LOG.e("Disconnect " + Name, ex);
            }
        }

        /// <summary>
        /// Lets go of the sensor's events (the caller disposes an instrument whose connect failed).
        /// </summary>
        public void Dispose()
        {
            sensor.ConnectionStateChanged -= SensorOnConnectionStateChanged;
            sensor.BatteryChanged -= SensorOnBatteryChanged;
            sensor.Satellites.SatellitesChanged -= SensorOnSatellitesChanged;
            sensor.ReceiverFiles.DeleteFilesProgress -= SensorOnDeleteFilesProgress;
            sensor.ReceiverFiles.FileImportProgress -= SensorOnFileImportProgress;
        }

        private void SensorOnConnectionStateChanged(object sender, EventArgs e)
        {
            OnPropertyChanged(nameof(ConnectionState));
        }

        #endregion

        #region Properties and battery

        public string InstalledMemory { get; set; }

        public bool IsFirmwareUpdateRecommended { get; set; }

        /// <summary>
        /// Reads the receiver's properties and hands them to the callbacks:
        /// ("InstalledMemory", text) and ("FirmwareUpdateRecommended", bool).
        /// </summary>
        public void GetSensorProperties(Action<string, string, Instrument> stringCallback, Action<string, bool, Instrument> boolCallback)
        {
            try
            {
                ulong bytes = sensor.InstalledMemory;
                stringCallback?.Invoke("InstalledMemory", bytes >= 1048576 ? $"{bytes / 1048576} MB" : $"{bytes / 1024} KB", this);
                boolCallback?.Invoke("FirmwareUpdateRecommended", sensor.FirmwareUpdateRecommended, this);
            }
            catch (Exception ex)
            {
                LOG.e(nameof(GetSensorProperties), ex);
            }
        }

        /// <summary>Battery level in percent (0..100).</summary>
        public int BatteryLevel => sensor.BatteryLevel;

        public bool BatteryChargingState => sensor.BatteryCharging;

        private void SensorOnBatteryChanged(object sender, EventArgs e)
        {
            // the followers read both the level and the charging state
            OnPropertyChanged(nameof(BatteryLevel));
        }

        #endregion

        #region Satellites

        public IReadOnlyList<ISatellite> Satellites => sensor.Satellites.Current;

        private void SensorOnSatellitesChanged(object sender, EventArgs e)
        {
            SatellitesChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region Receiver files

        /// <summary>
        /// Runs one SDK operation off the caller's thread in its turn (see SyncArtefact).
        /// </summary>
        private async Task<T> Run<T>(string name, object arg, Func<T> operation)
        {
            await syncArtefact.PrepareAsyncMethod(name, arg);
            T result = default;
            try
            {
                return result = await Task.Run(operation);
            }
            finally
            {
                await syncArtefact.FinalizeAsyncMethod(name, result);
            }
        }

        public Task<(ulong freeMemory, IEnumerable<IReceiverFile> files)> GetReceiverFiles()
        {
            return Run(nameof(GetReceiverFiles), Name, () => (sensor.ReceiverFiles.FreeMemory, sensor.ReceiverFiles.GetFiles()));
        }

        public Task<bool> DeleteReceiverFile(IReceiverFile file)
        {
            return Run(nameof(DeleteReceiverFile), file?.FileName, () => sensor.ReceiverFiles.DeleteFile(file));
        }

        /// <summary>
        /// Deletes every file on the receiver (progress through OnReceiverFilesDeleteFilesProgress);
        /// false when cancelled by CancelDeleteAllFiles.
        /// </summary>
        public Task<bool> DeleteAllFiles()
        {
            return Run(nameof(DeleteAllFiles), Name,
                () => sensor.ReceiverFiles.DeleteAllFiles((deleteAllCancel = new CancellationTokenSource()).Token));
        }

        public Task CancelDeleteAllFiles()
        {
            deleteAllCancel?.Cancel();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Copies the receiver file into the folder under its own name (progress through
        /// OnReceiverFilesFileImportProgress); false when it failed or was cancelled.
        /// </summary>
        public Task<bool> CopyReceiverFile(IReceiverFile file, string folder)
        {
            return Run(nameof(CopyReceiverFile), file?.FileName,
                () => sensor.ReceiverFiles.ImportFile(file, folder, (copyCancel = new CancellationTokenSource()).Token));
        }

        public Task CancelCopyReceiverFile()
        {
            copyCancel?.Cancel();
            return Task.CompletedTask;
        }

        private void SensorOnDeleteFilesProgress(object sender, DeleteFilesProgressEventArgs e)
        {
            OnReceiverFilesDeleteFilesProgress?.Invoke(this, e);
        }

        private void SensorOnFileImportProgress(object sender, FileImportProgressEventArgs e)
        {
            OnReceiverFilesFileImportProgress?.Invoke(this, e);
        }

        #endregion

        #region Data logging

        public bool IsLogging => IsConnected && sensor.DataLogging?.IsLogging == true;

        /// <summary>
        /// Starts data logging on the receiver; false when it is not connected, cannot log or refused.
        /// </summary>
        public async Task<bool> StartLogging(double antennaHeight, double elevationMask, int intervalSeconds)
        {
            try
            {
                return await Run(nameof(StartLogging), antennaHeight, () =>
                {
                    // the SDK throws when the receiver is not connected; no DataLogging: it cannot log
                    sensor.DataLogging.StartLogging(antennaHeight, elevationMask, intervalSeconds);
                    return true;
                });
            }
            catch (Exception ex)
            {
                LOG.e(nameof(StartLogging), ex);
                return false;
            }
        }

        public async Task StopLogging()
        {
            try
            {
                await Run(nameof(StopLogging), Name, () =>
                {
                    sensor.DataLogging.StopLogging();
                    return true;
                });
            }
            catch (Exception ex)
            {
                LOG.e(nameof(StopLogging), ex);
            }
        }

        #endregion

        private void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
