// Stand-in for the Java types of Mono.Android (Java.Lang, Java.IO, Java.Util) that the app calls.
using System;

namespace Java.Lang
{
    public class Object
    {
    }
}

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string path)
        {
            AbsolutePath = System.IO.Path.GetFullPath(path);
        }

        public string AbsolutePath { get; }
    }

    public class IOException : Exception
    {
        public IOException(string message) : base(message)
        {
        }
    }
}

namespace Java.Util
{
    public class UUID : Java.Lang.Object
    {
        /// <summary>
        /// FromString ignores its argument here, while Java's parses it and throws on a malformed
        /// string.
        /// </summary>
        public static UUID FromString(string uuid) => new UUID();
    }

    public class Locale : Java.Lang.Object
    {
        Locale(string language, string country)
        {
            Language = language;
            Country = country;
        }

        /// <summary>The phone's language: ELLELIN_LANGUAGE (e.g. de-DE, zh-TW).</summary>
        public static Locale Default
        {
            get
            {
                var parts = Android.App.Host.Setting("ELLELIN_LANGUAGE").Replace('_', '-').Split('-');
                return new Locale(parts[0].ToLowerInvariant(), parts.Length > 1 ? parts[1].ToUpperInvariant() : "");
            }
        }

        public string Language { get; }

        public string Country { get; }
    }
}
