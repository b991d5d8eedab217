/*
 * Copies the selected receiver files into a Temp folder under the platform storage location and
 * then offers them through the system share sheet. Files are copied one by one, each behind a
 * progress popup fed by the instrument's import-progress event. CancelImport, which acts only
 * while _running is set, stops the current copy and flags the run so the loop breaks and no share
 * sheet opens.
 */
namespace ElleLin.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Windows.Input;
    using ElleLin.Models;
    using ElleLin.Resx;
    using Trimble.Ssi.Interfaces.Gnss.ReceiverFiles;
    using Xamarin.Essentials;
    using Xamarin.Forms;
    using RgPluginsPopupManager = ElleLin.Services.RgPluginsPopupManager;
    using StartingSurveyPopup = ElleLin.Views.StartingSurveyPopup;

    class EmailDataFilesViewModel : ReceiverFilesViewModel
    {
        /// <summary>
        /// Set by CancelImport and read between files and before sharing; reset at the start of
        /// each run.
        /// </summary>
        private bool _importCancelled;

        public EmailDataFilesViewModel()
        {
            Title = "utilities_share_data_files".Translate();
            if (AppState.CurrentInstrument != null)
                AppState.CurrentInstrument.OnReceiverFilesFileImportProgress += ReceiverFilesFileImportProgress;
        }

        public ICommand ShareCommand => new Command(ExecuteShareCommand);

        void ReceiverFilesFileImportProgress(object sender, FileImportProgressEventArgs e)
        {
            Popup?.UpdateProgress(e.Progress);
        }

        private async void ExecuteShareCommand()
        {
            _running = true;
            _importCancelled = false;
            // The Temp folder is created if missing, even when no file ends up selected.
            var filePath = Path.Combine(DependencyService.Get<IOsSpecific>().StorageLocation, "Temp");
            if (!Directory.Exists(filePath))
                Directory.CreateDirectory(filePath);
           
            var shareFileList = new List<ShareFile>();
            // With nothing selected, the run ends here and the running flag is cleared so a cancel
            // call does nothing.
            if (!SelectedFiles.Any()) { DependencyService.Get<IMessage>().ShortAlert("select_one_file"); _running = false; return; }

            foreach (var file in SelectedFiles)
            {
                if (_importCancelled) break;
                try
                {
                    Popup = new StartingSurveyPopup("import_progress".Translate(), file.Filename);
                    await RgPluginsPopupManager.PushAsync(Popup);

                    // The share entry is built from the folder and the listed filename rather than
                    // from anything the copy call returns.
                    var copiedFile = Path.Combine(filePath, file.Filename);

                    // A copy that reports failure is left out of the share list.
                    if (!await AppState.CurrentInstrument.CopyReceiverFile(file.FileObject, filePath)) continue;
                    shareFileList.Add(new ShareFile(copiedFile));
                    
                }
                catch (Exception)
                {
                    LOG.e("import_failed: " + file.Filename + ", Size: " + file.Size);
                    // A failed copy deselects the file, and the loop moves on to the next one.
                    file.IsSelected = false;
                }
                finally
                {
                    await RgPluginsPopupManager.PopIfAny();
                }
            }

            // Selection is cleared whether or not each copy succeeded.
            ClearSelectedFiles();

            // The share sheet opens only when at least one copy succeeded and the run was not
            // cancelled.
            if (shareFileList.Count > 0 && !_importCancelled)
            {
                ShareMultipleFilesRequest message = new ShareMultipleFilesRequest { Title = "email_title".Translate() + " ElleLin", Files = shareFileList };
                await Share.RequestAsync(message);
            }

            // Cleared only after the share sheet request completes, so a cancel while sharing
            // still calls the instrument.
            _running = false;
        }
        /// <summary>
        /// Only acts while a share run is going: it cancels the current copy and the rest of the
        /// run; errors from the cancel request are ignored and the popup is always closed.
        /// </summary>
        public async void CancelImport()
        {
            if (!_running) return;
            _importCancelled = true;

            try
            {
                await AppState.CurrentInstrument.CancelCopyReceiverFile();
            }
            catch (Exception) { }
            finally
            {
                await RgPluginsPopupManager.PopIfAny();
            }

        }
       
    }
}
