using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using OxyPlot;
using Trimble.Ssi.Interfaces.Gnss.Satellites;
using Xamarin.Forms;

namespace ElleLin.Models
{
    /// <summary>
    /// One satellite as the Skyplot shows it: sky marker, group card and SNR bar.
    /// </summary>
    public class SatelliteStatus : INotifyPropertyChanged
    {
        /// <summary>Width and height of a sky marker.</summary>
        public const double MarkerSize = 30;

        private SatelliteType type;
        private int prn;
        private double azimuth;
        private double elevation;
        private double snr1;
        private double snr2;
        private double snr5;
        private SatelliteFlags flags;
        private OxyColor barColor;
        private Rectangle calculatedPosition = new Rectangle(0.5, 0.5, MarkerSize, MarkerSize);

        public event PropertyChangedEventHandler PropertyChanged;

        public SatelliteStatus()
        {
        }

        public SatelliteStatus(ISatellite satellite)
        {
            Update(satellite);
        }

        /// <summary>
        /// Takes the SDK satellite's values; the colour and the sky position follow from them.
        /// </summary>
        public void Update(ISatellite satellite)
        {
            Type = satellite.Type;
            PRN = satellite.Prn;
            Azimuth = satellite.Azimuth;
            Elevation = satellite.Elevation;
            SNR1 = satellite.Snr1;
            SNR2 = satellite.Snr2;
            SNR5 = satellite.Snr5;
            Flags = satellite.Flags;
            BarColor = ToOxyColor(ColorFromType(Type));
            CalculatedPosition = PositionOf(Azimuth, Elevation);
        }

        public SatelliteType Type
        {
            get => type;
            set => Set(ref type, value);
        }

        public int PRN
        {
            get => prn;
            set => Set(ref prn, value);
        }

        /// <summary>The chart's axis label, e.g. "12".</summary>
        public string PRNLabel => PRN.ToString();

        public double Azimuth
        {
            get => azimuth;
            set => Set(ref azimuth, value);
        }

        public double Elevation
        {
            get => elevation;
            set => Set(ref elevation, value);
        }

        public double SNR1
        {
            get => snr1;
            set => Set(ref snr1, value);
        }

        /// <summary>SNR1 kept within the chart's axis, 0 to 100.</summary>
        public double ClampedSNR1 => Math.Max(0, Math.Min(100, SNR1));

        public double SNR2
        {
            get => snr2;
            set => Set(ref snr2, value);
        }

        public double SNR5
        {
            get => snr5;
            set => Set(ref snr5, value);
        }

        public SatelliteFlags Flags
        {
            get => flags;
            set
            {
                if (Set(ref flags, value))
                {
                    OnPropertyChanged(nameof(IsUsed));
                }
            }
        }

        /// <summary>Used in the position (ringed on the sky view).</summary>
        public bool IsUsed => Flags.HasFlag(SatelliteFlags.Used);

        public OxyColor BarColor
        {
            get => barColor;
            set => Set(ref barColor, value);
        }

        /// <summary>
        /// The marker's AbsoluteLayout bounds: proportional position, absolute size 30x30.
        /// </summary>
        public Rectangle CalculatedPosition
        {
            get => calculatedPosition;
            set => Set(ref calculatedPosition, value);
        }

        /// <summary>
        /// Zenith in the centre (0.5, 0.5), the horizon on the edge, north up, east right:
        /// r = (90 - elevation) / 90, x = 0.5 + r sin(az) / 2, y = 0.5 - r cos(az) / 2.
        /// </summary>
        public static Rectangle PositionOf(double azimuth, double elevation)
        {
            double r = (90 - Math.Max(0, Math.Min(90, elevation))) / 90;
            double az = azimuth * Math.PI / 180;
            return new Rectangle(0.5 + r * Math.Sin(az) / 2, 0.5 - r * Math.Cos(az) / 2, MarkerSize, MarkerSize);
        }

        /// <summary>
        /// The legend colour of a constellation from the app resources.
        /// </summary>
        public static Color ColorFromType(SatelliteType type)
        {
            string key;
            switch (type)
            {
                case SatelliteType.Gps: key = "sky_blue"; break;
                case SatelliteType.Glonass: key = "pure_yellow"; break;
                case SatelliteType.Galileo: key = "light_green"; break;
                case SatelliteType.Beidou: key = "pure_red"; break;
                case SatelliteType.Qzss: key = "pure_orange"; break;
                case SatelliteType.Sbas: key = "light_turquoise"; break;
                case SatelliteType.Irnss: key = "light_purple"; break;
                default: key = "BoxViewGray"; break;
            }
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var value) && value is Color color)
            {
                return color;
            }
            return Color.Gray;
        }

        private static OxyColor ToOxyColor(Color color)
        {
            return OxyColor.FromArgb((byte)Math.Round(color.A * 255), (byte)Math.Round(color.R * 255),
                (byte)Math.Round(color.G * 255), (byte)Math.Round(color.B * 255));
        }

        private bool Set<T>(ref T field, T value, [CallerMemberName] string name = null)
        {
            if (Equals(field, value))
            {
                return false;
            }
            field = value;
            OnPropertyChanged(name);
            return true;
        }

        private void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
