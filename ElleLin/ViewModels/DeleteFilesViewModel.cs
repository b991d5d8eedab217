/*
 * Deletes receiver files, either the selected ones one at a time or all at once, with a confirm
 * dialog first and a progress popup fed by the instrument's delete-progress event. Each single
 * delete that succeeds drops the file from the list and adds its size back to the free-memory
 * figure kept by the base class. Delete-all sets the shared running flag so that a cancel call can
 * reach the instrument and so that the list refresh waits until the run ends.
 */
using System.Linq;
using System;
using System.Windows.Input;
using ElleLin.Models;
using ElleLin.Resx;
using Trimble.Ssi.Interfaces.Gnss.ReceiverFiles;
using ElleLin.Services;
using ElleLin.Views;
using Xamarin.Forms;

namespace ElleLin.ViewModels
{
    class DeleteFilesViewModel : ReceiverFilesViewModel
    {
        public DeleteFilesViewModel()
        {
            Title = "utilities_file_manager".Translate();
            // Progress is only wired up for the instrument present at construction.
            if (AppState.CurrentInstrument != null)
                AppState.CurrentInstrument.OnReceiverFilesDeleteFilesProgress += ReceiverFilesDeleteFilesProgress;
        }

        void ReceiverFilesDeleteFilesProgress(object sender, DeleteFilesProgressEventArgs e)
        {
            // Popup is replaced for each file, so progress goes to whichever popup was pushed
            // last; with none, the update is skipped.
            Popup?.UpdateProgress(e.Progress);
        }

        public ICommand DeleteFilesCommand => new Command(DeleteSelectedFiles);

        private async void DeleteSelectedFiles()
        {
            if (!SelectedFiles.Any()) return;
            if (!await DependencyService.Get<IMessage>().Confirm("dialog_bt_cache_del_title".Translate(), "delete_dialog_body".Translate(), "exit_dialog_yes".Translate(), "exit_dialog_no".Translate())) return;
            
            foreach (var file in SelectedFiles)
            {
                
                try
                {
                    Popup = new StartingSurveyPopup("delete_progress".Translate(), file.Filename);
                    await RgPluginsPopupManager.PushAsync(Popup);    
                    
                    // Files without a receiver file object are skipped without a delete call.
                    if (file.FileObject is { } receiverFile 
                        && await AppState.CurrentInstrument.DeleteReceiverFile(receiverFile))
                    {
                        // Single throws unless exactly one listed file has that name, and that
                        // exception lands in the catch, which deselects the file.
                        AvailableReceiverFiles.Remove(AvailableReceiverFiles.Single(x => x.Filename == receiverFile.FileName));
                        // Example: 1,500,000 bytes free plus a 600,000-byte file gives 2,100,000,
                        // shown as "2 MB".
                        CachedMemory += receiverFile.Size;
                        AvailableMemory = FormatSizeString(CachedMemory);
                    }
                }
                catch (Exception)
                {
                    LOG.e("Delete file failed: " + file.Filename);
                    file.IsSelected = false;

                }
                finally
                {
                    await RgPluginsPopupManager.PopIfAny();
                }
            }
            ClearSelectedFiles();
        }

        public ICommand DeleteAllCommand => new Command(DeleteAllFiles);

        async void DeleteAllFiles()
        {
            _running = true;
            if (!await DependencyService.Get<IMessage>().Confirm("dialog_bt_cache_del_title".Translate(), "delete_all_files".Translate(), "exit_dialog_yes".Translate(), "exit_dialog_no".Translate())) { _running = false; return; }
            try
            {
                Popup = new StartingSurveyPopup("delete_progress".Translate(), "delete_started".Translate());
                await RgPluginsPopupManager.PushAsync(Popup);

                if (await AppState.CurrentInstrument.DeleteAllFiles())
                    AvailableReceiverFiles.Clear();
            }
            catch (Exception) { LOG.e("delete all failed"); }
            finally
            {
                // _running must be cleared before Refresh, which returns at once while a run is
                // marked as going.
                await RgPluginsPopupManager.PopIfAny();
                _running = false;
                Refresh();
            }
        }

        public async void CancelDeleteAllFiles()
        {
            if (!_running) return;
            
            try
            {
                await AppState.CurrentInstrument.CancelDeleteAllFiles();
            }
            catch (Exception) { }
            finally
            {
                await RgPluginsPopupManager.PopIfAny();
            }

        }
    }

}
