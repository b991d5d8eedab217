// Stand-in for the R-series driver of Trimble's SDK: the driver that a granted licence would hand to the
// app (NewDriver). Its sensors play receivers kept in folders (see RSeriesSensor).
using Trimble.Ssi.DriverManagement;
using Trimble.Ssi.Interfaces;

namespace Trimble.Ssi.Driver.CarpoBased.Driver.RSeries.Android
{
    public class RSeriesDriver : IDriver
    {
        private class DriverInformation : IDriverInformation
        {
            public string DisplayName => "Trimble R-Series";
        }

        public IDriverInformation Information { get; } = new DriverInformation();

        public ISensor CreateSensor()
        {
            return new RSeriesSensor();
        }
    }
}
