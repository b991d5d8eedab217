/*
 * Base view model for the receiver file screens: Refresh loads the file list and free memory from
 * the connected instrument, and pressing a file's frame toggles it in SelectedFiles. The protected
 * _running flag, Popup and CachedMemory are shared with derived screens, whose long runs set
 * _running so Refresh skips while they go. Sizes are shown as whole B, KB or MB through
 * FormatSizeString.
 */
namespace ElleLin.ViewModels
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using ElleLin.Models;
    using Trimble.Ssi.Interfaces.Gnss.ReceiverFiles;
    using ElleLin.Resx;
    using ElleLin.Services;
    using ElleLin.Views;
    using Xamarin.Forms;
    using RgPluginsPopupManager = ElleLin.Services.RgPluginsPopupManager;

    class ReceiverFilesViewModel : BaseViewModel
    {
        private ObservableCollection<ReceiverFileInfo> _availableReceiverFiles = new ObservableCollection<ReceiverFileInfo>();
        private ObservableCollection<ReceiverFileInfo> _selectedFiles = new ObservableCollection<ReceiverFileInfo>();
        private string _availableMemory;
        /// <summary>
        /// Set by derived classes during delete or copy runs; Refresh returns at once while it is
        /// true.
        /// </summary>
        protected bool _running = false;
        public bool Running { get { return _running; }  }
        protected StartingSurveyPopup Popup { get; set; }


        public ObservableCollection<ReceiverFileInfo> AvailableReceiverFiles
        {
            get { return _availableReceiverFiles; }
            set
            {
                _availableReceiverFiles = value;
                OnPropertyChanged("AvailableReceiverFiles");
                // IsFilesAvailable is computed from this list, so it must be announced whenever
                // the list is replaced.
                OnPropertyChanged("IsFilesAvailable");
            }
        }

        /// <summary>
        /// Free memory in bytes from the last Refresh, raised by derived classes as files are
        /// deleted.
        /// </summary>
        protected ulong CachedMemory { get; set; }

        /// <summary>
        /// Deselects every selected file and tells bindings about the selection.
        /// </summary>
        public void ClearSelectedFiles()
        {
            // Flags are reset before Clear, because after it the collection no longer reaches
            // these items.
            foreach (var file in _selectedFiles)
                file.IsSelected = false;
            _selectedFiles.Clear();
            OnPropertyChanged("SelectedFiles");
        }

        public ObservableCollection<ReceiverFileInfo> SelectedFiles
        {
            get { return _selectedFiles; }
            set
            {
                _selectedFiles = value;
                OnPropertyChanged("SelectedFiles");
            }
        }

        public ReceiverFilesViewModel()
        {
            SelectedFiles.Clear();
            // Subscribes to the instrument info that exists at construction time, if any; a later
            // replacement is not followed.
            if (CurrentInstrumentInfo != null)
                CurrentInstrumentInfo.PropertyChanged += ConnectionStateChanged;
            CachedMemory = 0;
        }

        /// <summary>
        /// Forwards only the connection-state change, under the same name, so pages bound here see
        /// it.
        /// </summary>
        public void ConnectionStateChanged(object sender, PropertyChangedEventArgs args)
        {
            if (args.PropertyName.Equals("ConnectionState"))
                OnPropertyChanged("ConnectionState");
        }
      
        /// <summary>
        ///  Get available files from receiver (on NavigatedTo)
        /// </summary>
        public async void Refresh()
        {
            // Skipped during a delete or copy run so the list isn't reset under it.
            if (_running) return;    
            // The list is emptied before the connection checks, so a missing or disconnected
            // instrument leaves an empty list.
            AvailableReceiverFiles.Clear();
            // Clear goes through the collection, not the property setter, so IsFilesAvailable is
            // raised by hand.
            OnPropertyChanged("IsFilesAvailable");

            if (AppState.CurrentInstrument == null) return;
            if (!AppState.CurrentInstrument.IsConnected) return;
            
            try
            {
                //display progress - sync contacting receiver...
                var syncPopup = new StartingSurveyPopup("sync_header".Translate(), "sync_progress".Translate(), false);
                await RgPluginsPopupManager.PushAsync(syncPopup);

                var (memory, receiverFiles) = await AppState.CurrentInstrument.GetReceiverFiles();
                var files = new ObservableCollection<ReceiverFileInfo>();
                // The raw byte count is kept so derived classes can add deleted file sizes to it.
                CachedMemory = memory;
                AvailableMemory = FormatSizeString(memory);
                foreach (var receiverFile in receiverFiles)
                {
                    var fileInfo = new ReceiverFileInfo
                    {
                        Filename = receiverFile.FileName,
                        Created = receiverFile.Created,
                        FileObject = receiverFile,
                        Size = FormatSizeString(receiverFile.Size)
                    };
                    files.Add(fileInfo);
                }
                
                // The sorted list, newest first, is assigned on the main thread from a queued
                // worker, so it can land after Refresh has returned and the popup has closed.
                Task.Run( () => {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                         AvailableReceiverFiles = 
                             new ObservableCollection<ReceiverFileInfo>(files.OrderByDescending(x => x.Created));
                    });
                });
            }
            catch (Exception) 
            {
                DependencyService.Get<IMessage>().LongAlert("sync_failed");  
                // On failure the memory reads "--", and the finally still closes the popup despite
                // the return.
                AvailableMemory = "--";
                return;
            }
            finally
            {
                await RgPluginsPopupManager.PopIfAny();
            }
        }

        public InstrumentInfo CurrentInstrumentInfo => AppState.CurrentInstrumentInfo;


        /// <summary>
        /// A null list gives null &gt; 0, which is false.
        /// </summary>
        public bool IsFilesAvailable => AvailableReceiverFiles?.Count > 0;

        public string AvailableMemory
        {
            get { return _availableMemory; }
            set
            {
                if (value != _availableMemory)
                {
                    _availableMemory = value;
                    OnPropertyChanged("AvailableMemory");
                }
            }
        }

        public ICommand FilePressCommand => new Command(ExecutePress);
        private void RemoveFile(ReceiverFileInfo curFile, Frame curFrame)
        {
            SelectedFiles.Remove(curFile);
            curFile.IsSelected = false;
        }

        private void ExecutePress(object sender)
        {
            // Presses from anything other than a Frame bound to a ReceiverFileInfo are ignored; a
            // press toggles the file in or out of SelectedFiles.
            if (sender is Frame curFrame && curFrame.BindingContext is ReceiverFileInfo curFile)
            {
                if (SelectedFiles.Contains(curFile))
                {
                    RemoveFile(curFile, curFrame);
                }
                else
                {
                    SelectedFiles.Add(curFile);
                    curFile.IsSelected = true;
                }
            }
        }

        protected string FormatSizeString(ulong value)
        {
            // 1048576 is 1024 × 1024, and the division is integer, so 1,572,864 bytes gives "1
            // MB", 2048 gives "2 KB" and 1023 gives "1023 B".
            if (value >= 1048576)
                return $"{(value / 1048576)} MB";

            return value >= 1024 ? $"{(value / 1024)} KB" : $"{value} B";
        }
    }
}
