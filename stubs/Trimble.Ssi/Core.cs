// Stand-in for the SDK's Trimble.Ssi.Core.IHardwareInfo: the phone's description that the app overrides.
namespace Trimble.Ssi.Core
{
    public abstract class IHardwareInfo
    {
        public abstract string Platform { get; }
        public abstract string Serial { get; }
        public abstract string Vendor { get; }
        public abstract string Manufacturer { get; }
        public abstract string Model { get; }
        public abstract string Variant { get; }
        public abstract string OsVersion { get; }
    }
}
