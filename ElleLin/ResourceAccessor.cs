using System;
using System.IO;
using System.Reflection;


namespace ElleLin
{
    public static class ResourceAccessor
    {
        /// <summary>
        /// Slashes and backslashes both become dots, so "maps/a.png" opens
        /// "ElleLin.Assets.maps.a.png"; returns null when no resource matches.
        /// </summary>
        public static Stream Open(string resourceName)
        {
            // Xamarin Resource path separators are implicitly "." in Platform builds
            return typeof(ResourceAccessor).Assembly.GetManifestResourceStream("ElleLin.Assets." + resourceName.Replace('/', '.').Replace('\\', '.'));
        }
    }
}
