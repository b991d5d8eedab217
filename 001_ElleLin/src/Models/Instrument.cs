using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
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
    /// FinalizeAsyncMethod of the same name; a finalize whose prepare is still waiting cancels that
    /// wait instead of releasing someone else's turn.
    /// </summary>
    public class SyncArtefact
    {
        private class Turn
        {
            public string Name;
            public Task<bool> Wait;
            public CancellationTokenSource Cancel = new CancellationTokenSource();
        }

        private readonly SemaphoreSlim gate = new SemaphoreSlim(1, 1);
        private readonly List<Turn> turns = new List<Turn>();

        public async Task PrepareAsyncMethod(string name, object arg)
        {
            var turn = new Turn { Name = name };
            lock (turns)
            {
                turns.Add(turn);
                turn.Wait = WaitFor(turn);
            }
            LOG.d("SDK " + name + " (" + arg + ")");
            await turn.Wait;
        }

        private async Task<bool> WaitFor(Turn turn)
        {
            try
            {
                await gate.WaitAsync(turn.Cancel.Token);
                return true;
            }
            catch (OperationCanceledException)
            {
                return false;
            }
        }

        public async Task FinalizeAsyncMethod(string name, object result)
        {
            Turn turn;
            lock (turns)
            {
                turn = turns.FirstOrDefault(t => t.Name == name);
                if (turn == null)
                {
                    return;
                }
                turns.Remove(turn);
            }
            turn.Cancel.Cancel();
            if (await turn.Wait)
            {
                gate.Release();
            }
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
        private ConnectionState connectionState = ConnectionState.Disconnected;
        private int batteryLevel;
        private bool batteryChargingState;
        private CancellationTokenSource deleteAllCancel;
        private CancellationTokenSource copyCancel;
        private bool disposed;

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
            this.sensor = sensor ?? throw new ArgumentNullException(nameof(sensor));
            connectionState = sensor.ConnectionState;
            sensor.ConnectionStateChanged += SensorOnConnectionStateChanged;
            sensor.BatteryChanged += SensorOnBatteryChanged;
            sensor.Satellites.SatellitesChanged += SensorOnSatellitesChanged;
            sensor.ReceiverFiles.DeleteFilesProgress += SensorOnDeleteFilesProgress;
            sensor.ReceiverFiles.FileImportProgress += SensorOnFileImportProgress;
        }

        public string Name { get; }

        #region Connection

        public ConnectionState ConnectionState
        {
            get => connectionState;
            private set
            {
                if (value == connectionState)
                {
                    return;
                }
                connectionState = value;
                OnPropertyChanged(nameof(ConnectionState));
            }
        }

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
                ConnectionState = sensor.ConnectionState;
                connected = IsConnected && SupportsDataLogging;
            }
            catch (Exception ex)
            {
                LOG.e("Connect " + Name, ex);
                ConnectionState = sensor.ConnectionState;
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
                OnPropertyChanged(nameof(BatteryChargingState));
            }
        }

        public void NextStep_Disconnect()
        {
            try
            {
                sensor.Disconnect();
            }
            catch (Exception ex)
            {
                LOG.e("Disconnect " + Name, ex);
            }
            ConnectionState = sensor.ConnectionState;
        }

        public void Dispose()
        {
            if (disposed)
            {
                return;
            }
            disposed = true;
            if (sensor.ConnectionState == ConnectionState.Connected)
            {
                NextStep_Disconnect();
            }
            sensor.ConnectionStateChanged -= SensorOnConnectionStateChanged;
            sensor.BatteryChanged -= SensorOnBatteryChanged;
            sensor.Satellites.SatellitesChanged -= SensorOnSatellitesChanged;
            sensor.ReceiverFiles.DeleteFilesProgress -= SensorOnDeleteFilesProgress;
            sensor.ReceiverFiles.FileImportProgress -= SensorOnFileImportProgress;
        }

        private void SensorOnConnectionStateChanged(object sender, EventArgs e)
        {
            if (sensor.ConnectionState == ConnectionState.Connected)
            {
                batteryLevel = sensor.BatteryLevel;
                batteryChargingState = sensor.BatteryCharging;
            }
            ConnectionState = sensor.ConnectionState;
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
        public int BatteryLevel => batteryLevel;

        public bool BatteryChargingState => batteryChargingState;

        private void SensorOnBatteryChanged(object sender, EventArgs e)
        {
            int level = sensor.BatteryLevel;
            bool charging = sensor.BatteryCharging;
            if (level != batteryLevel)
            {
                batteryLevel = level;
                OnPropertyChanged(nameof(BatteryLevel));
            }
            if (charging != batteryChargingState)
            {
                batteryChargingState = charging;
                OnPropertyChanged(nameof(BatteryChargingState));
            }
        }

        #endregion

        #region Satellites

        public IReadOnlyList<ISatellite> Satellites => IsConnected ? sensor.Satellites.Current : new ISatellite[0];

        private void SensorOnSatellitesChanged(object sender, EventArgs e)
        {
            SatellitesChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region Receiver files

        public async Task<(ulong freeMemory, IEnumerable<IReceiverFile> files)> GetReceiverFiles()
        {
            await syncArtefact.PrepareAsyncMethod(nameof(GetReceiverFiles), Name);
            try
            {
                return await Task.Run(() => (sensor.ReceiverFiles.FreeMemory, sensor.ReceiverFiles.GetFiles()));
            }
            finally
            {
                await syncArtefact.FinalizeAsyncMethod(nameof(GetReceiverFiles), null);
            }
        }

        public async Task<bool> DeleteReceiverFile(IReceiverFile file)
        {
            await syncArtefact.PrepareAsyncMethod(nameof(DeleteReceiverFile), file?.FileName);
            bool result = false;
            try
            {
                result = await Task.Run(() => sensor.ReceiverFiles.DeleteFile(file));
                return result;
            }
            finally
            {
                await syncArtefact.FinalizeAsyncMethod(nameof(DeleteReceiverFile), result);
            }
        }

        /// <summary>
        /// Deletes every file on the receiver (progress through OnReceiverFilesDeleteFilesProgress);
        /// false when cancelled by CancelDelteAllFiles.
        /// </summary>
        public async Task<bool> DeleteAllFiles()
        {
            await syncArtefact.PrepareAsyncMethod(nameof(DeleteAllFiles), Name);
            bool result = false;
            var cancel = deleteAllCancel = new CancellationTokenSource();
            try
            {
                result = await Task.Run(() => sensor.ReceiverFiles.DeleteAllFiles(cancel.Token));
                return result;
            }
            finally
            {
                deleteAllCancel = null;
                await syncArtefact.FinalizeAsyncMethod(nameof(DeleteAllFiles), result);
            }
        }

        public Task CancelDelteAllFiles()
        {
            deleteAllCancel?.Cancel();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Copies the receiver file into the folder under its own name (progress through
        /// OnReceiverFilesFileImportProgress); false when it failed or was cancelled.
        /// </summary>
        public async Task<bool> CopyReceiverFile(IReceiverFile file, string folder)
        {
            await syncArtefact.PrepareAsyncMethod(nameof(CopyReceiverFile), file?.FileName);
            bool result = false;
            var cancel = copyCancel = new CancellationTokenSource();
            try
            {
                result = await Task.Run(() => sensor.ReceiverFiles.ImportFile(file, folder, cancel.Token));
                return result;
            }
            finally
            {
                copyCancel = null;
                await syncArtefact.FinalizeAsyncMethod(nameof(CopyReceiverFile), result);
            }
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
            await syncArtefact.PrepareAsyncMethod(nameof(StartLogging), antennaHeight);
            bool result = false;
            try
            {
                var logging = sensor.DataLogging;
                if (IsConnected && logging != null)
                {
                    await Task.Run(() => logging.StartLogging(antennaHeight, elevationMask, intervalSeconds));
                    result = true;
                }
            }
            catch (Exception ex)
            {
                LOG.e(nameof(StartLogging), ex);
            }
            finally
            {
                await syncArtefact.FinalizeAsyncMethod(nameof(StartLogging), result);
            }
            return result;
        }

        public async Task<bool> StopLogging()
        {
            await syncArtefact.PrepareAsyncMethod(nameof(StopLogging), Name);
            bool result = false;
            try
            {
                var logging = sensor.DataLogging;
                if (logging != null)
                {
                    await Task.Run(() => logging.StopLogging());
                    result = true;
                }
            }
            catch (Exception ex)
            {
                LOG.e(nameof(StopLogging), ex);
            }
            finally
            {
                await syncArtefact.FinalizeAsyncMethod(nameof(StopLogging), result);
            }
            return result;
        }

        #endregion

        private void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
