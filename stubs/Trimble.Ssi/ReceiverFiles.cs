// Stand-in for the SDK's Trimble.Ssi.Interfaces.Gnss.ReceiverFiles: the files on the receiver, their
// deletion and their copy (import) to the phone, with progress events.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Trimble.Ssi.Interfaces.Gnss.ReceiverFiles
{
    public interface IReceiverFile
    {
        string FileName { get; }
        DateTime Created { get; }
        /// <summary>Size in bytes.</summary>
        ulong Size { get; }
    }

    public class DeleteFilesProgressEventArgs : EventArgs
    {
        public DeleteFilesProgressEventArgs(int progress)
        {
            Progress = progress;
        }

        /// <summary>Percent done (0..100).</summary>
        public int Progress { get; }
    }

    public class FileImportProgressEventArgs : EventArgs
    {
        public FileImportProgressEventArgs(int progress)
        {
            Progress = progress;
        }

        /// <summary>Percent done (0..100).</summary>
        public int Progress { get; }
    }

    public interface IReceiverFiles
    {
        /// <summary>Free memory of the receiver in bytes.</summary>
        ulong FreeMemory { get; }

        IEnumerable<IReceiverFile> GetFiles();

        /// <summary>False when the file is not on the receiver.</summary>
        bool DeleteFile(IReceiverFile file);

        /// <summary>Deletes every file, raising DeleteFilesProgress; false when cancelled.</summary>
        bool DeleteAllFiles(CancellationToken cancel);

        /// <summary>Copies the file into the folder under its own name, raising FileImportProgress;
        /// false when cancelled or the file is gone.</summary>
        bool ImportFile(IReceiverFile file, string folder, CancellationToken cancel);

        event EventHandler<DeleteFilesProgressEventArgs> DeleteFilesProgress;

        event EventHandler<FileImportProgressEventArgs> FileImportProgress;
    }
}
