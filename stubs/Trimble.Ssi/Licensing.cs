// Stand-in for Trimble.Licensing: the licence error and the device's licensing serial.
// There is no key and no setting: a licence is never granted (see DriverManager.RegisterDriverAssembly).
using System;

namespace Trimble.Licensing
{
    public class LicenseException : Exception
    {
        public LicenseException(string message) : base(message)
        {
        }
    }

    public class SerialNumber
    {
        public string Serial { get; internal set; }
    }

    public class V2Licensing
    {
        public SerialNumber SerialNumber { get; internal set; }
    }

    public static class LicensingFactory
    {
        /// <summary>
        /// The serial is computed from the phone's maker and model (the same phone gives the same serial).
        /// </summary>
        public static V2Licensing CreateV2Licensing()
        {
            string device = Android.OS.Build.Manufacturer + "|" + Android.OS.Build.Model;
            uint hash = 2166136261;
            foreach (char c in device)
            {
                hash = (hash ^ c) * 16777619;
            }
            return new V2Licensing { SerialNumber = new SerialNumber { Serial = hash.ToString("X8") } };
        }
    }
}
