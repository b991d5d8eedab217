// Stand-in for the Java types of Mono.Android (Java.Lang, Java.IO, Java.Util) that the app calls.
using System;
using System.Globalization;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        public void Dispose()
        {
        }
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

        public string Path => AbsolutePath;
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
        readonly Guid _guid;

        UUID(Guid guid)
        {
            _guid = guid;
        }

        public static UUID FromString(string uuid) => new UUID(Guid.Parse(uuid));

        public override string ToString() => _guid.ToString();
    }

    public class Locale : Java.Lang.Object
    {
        public Locale(string language, string country)
        {
            Language = language;
            Country = country;
        }

        /// <summary>The phone's language: ELLELIN_LANGUAGE (e.g. de-DE, zh-TW), default de-DE.</summary>
        public static Locale Default
        {
            get
            {
                var name = System.Environment.GetEnvironmentVariable("ELLELIN_LANGUAGE");
                if (string.IsNullOrWhiteSpace(name))
                    name = "de-DE";
                var parts = name.Replace('_', '-').Split('-');
                return new Locale(parts[0].ToLowerInvariant(), parts.Length > 1 ? parts[1].ToUpperInvariant() : "");
            }
        }

        public string Language { get; }

        public string Country { get; }

        public override string ToString() => Country == "" ? Language : Language + "_" + Country;
    }
}
