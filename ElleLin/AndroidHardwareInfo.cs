using Trimble.Licensing;
using Trimble.Ssi.Core;
using ElleLin.Models;

namespace ElleLin
{
    class AndroidHardwareInfo : IHardwareInfo
    {
        public override string Platform => "android";
        /// <summary>
        /// Serial comes from the licensing service, not the Android build, and each read creates a
        /// new licensing instance.
        /// </summary>
        public override string Serial => LicensingFactory.CreateV2Licensing().SerialNumber.Serial;
        public override string Vendor => Android.OS.Build.Brand;
        public override string Manufacturer => Android.OS.Build.Manufacturer;
        public override string Model => Android.OS.Build.Model;
        /// <summary>
        /// Variant is the incremental build string.
        /// </summary>
        public override string Variant => Android.OS.Build.VERSION.Incremental;
        public override string OsVersion => Android.OS.Build.VERSION.Release;
    }
}
