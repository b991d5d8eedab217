// Stand-in for the SDK's Trimble.Ssi.Interfaces: the sensor (a connected receiver as the SDK shows it)
// and its data logging.
using System;
using System.Collections.Generic;
using Trimble.Ssi.Connection;
using Trimble.Ssi.Interfaces.Gnss.ReceiverFiles;
using Trimble.Ssi.Interfaces.Gnss.Satellites;

namespace Trimble.Ssi.Interfaces
{
    public interface ISensor
    {
        ConnectionState ConnectionState { get; }

        /// <summary>Raised after ConnectionState changed (also from the sensor's own poll thread).</summary>
        event EventHandler ConnectionStateChanged;

        IEnumerable<IConnectionParameter> GetConnectionParameters(ConnectionType connectionType);

        /// <summary>Opens the link and reads the receiver; throws SsiException when that fails.</summary>
        void Connect(ConnectionType connectionType, IEnumerable<IConnectionParameter> parameters);

        void Disconnect();

        /// <summary>Installed memory in bytes.</summary>
        ulong InstalledMemory { get; }

        bool FirmwareUpdateRecommended { get; }

        /// <summary>Battery level in percent (0..100).</summary>
        int BatteryLevel { get; }

        bool BatteryCharging { get; }

        /// <summary>Raised when the battery level or charging state changed.</summary>
        event EventHandler BatteryChanged;

        ISatellites Satellites { get; }

        IReceiverFiles ReceiverFiles { get; }

        /// <summary>Null when the receiver cannot log data.</summary>
        IDataLogging DataLogging { get; }
    }

    public interface IDataLogging
    {
        bool IsLogging { get; }

        /// <summary>Starts logging into a new file on the receiver.</summary>
        void StartLogging(double antennaHeight, double elevationMask, int intervalSeconds);

        void StopLogging();
    }
}
