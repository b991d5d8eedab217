// Stand-in for Android.OS and Android.Runtime of Mono.Android: Bundle, Build, Environment, IBinder.
using System;

namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
    }

    public interface IBinder
    {
    }

    public enum BuildVersionCodes
    {
        S = 31,
    }

    public static class Build
    {
        /// <summary>
        /// Brand, Manufacturer and Model are fixed here; Android reports the device's own.
        /// </summary>
        public static string Brand => "ellelin";
        public static string Manufacturer => "ElleLin Host";
        public static string Model => "Text Phone";

        public static class VERSION
        {
            /// <summary>The API level: ELLELIN_API_LEVEL.</summary>
            public static BuildVersionCodes SdkInt => (BuildVersionCodes)int.Parse(Android.App.Host.Setting("ELLELIN_API_LEVEL"));

            public static string Release
            {
                get
                {
                    int level = (int)SdkInt;
                    // Derived from the API level (31 gives 12), not read from the system.
                    return level >= 29 ? (level - 19).ToString() : level == 28 ? "9" : "8";
                }
            }

            public static string Incremental => "host." + (int)SdkInt;
        }
    }

    public static class Environment
    {
        /// <summary>The phone's external storage: ELLELIN_STORAGE.</summary>
        public static Java.IO.File ExternalStorageDirectory => new Java.IO.File(Android.App.Host.Setting("ELLELIN_STORAGE"));
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class GeneratedEnumAttribute : Attribute
    {
    }
}
