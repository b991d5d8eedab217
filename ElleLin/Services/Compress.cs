using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace ElleLin.Services
{
    /// <summary>
    /// Zips the given files that exist into one zip file.
    /// </summary>
    public class Compress
    {
        private readonly List<FileInfo> _files;
        private readonly FileInfo _zipFile;

        public Compress(List<FileInfo> files, FileInfo zipFile)
        {
            _files = files;
            _zipFile = zipFile;
        }

        /// <summary>
        /// Returns whether the zip was written; with no existing file none is written.
        /// </summary>
        public bool Zip()
        {
            var existing = _files.Where(f => f != null && File.Exists(f.FullName)).ToList();
            if (existing.Count == 0) return false;

            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(_zipFile.FullName));
                File.Delete(_zipFile.FullName);
                using (var zip = ZipFile.Open(_zipFile.FullName, ZipArchiveMode.Create))
                {
                    foreach (var file in existing)
                    {
                        // Shared read, so a log file that is still open for writing can be zipped.
                        using (var input = new FileStream(file.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                        using (var output = zip.CreateEntry(file.Name).Open())
                            input.CopyTo(output);
                    }
                }
                _zipFile.Refresh();
                return true;
            }
            catch (Exception ex)
            {
                LOG.e("Zip failed: " + ex.Message, ex);
                return false;
            }
        }
    }
}
