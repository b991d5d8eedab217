// Stand-in for the SDK's Trimble.Ssi.Interfaces.Gnss.Satellites: the satellites the receiver tracks.
using System;
using System.Collections.Generic;

namespace Trimble.Ssi.Interfaces.Gnss.Satellites
{
    public enum SatelliteType
    {
        Gps,
        Glonass,
        Galileo,
        Beidou,
        Qzss,
        Sbas,
        Irnss,
        Other
    }

    [Flags]
    public enum SatelliteFlags
    {
        None = 0,
        /// <summary>The satellite is used in the position.</summary>
        Used = 1
    }

    public interface ISatellite
    {
        SatelliteType Type { get; }
        int Prn { get; }
        /// <summary>Degrees from north, clockwise.</summary>
        double Azimuth { get; }
        /// <summary>Degrees above the horizon.</summary>
        double Elevation { get; }
        /// <summary>Signal to noise (dB-Hz) on L1, L2, L5; 0 when not tracked.</summary>
        double Snr1 { get; }
        double Snr2 { get; }
        double Snr5 { get; }
        SatelliteFlags Flags { get; }
    }

    public interface ISatellites
    {
        IReadOnlyList<ISatellite> Current { get; }

        /// <summary>Raised when the satellites changed.</summary>
        event EventHandler SatellitesChanged;
    }
}
