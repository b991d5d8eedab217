using System;
using System.ComponentModel;
using Trimble.Ssi.Interfaces.Gnss.ReceiverFiles;

namespace ElleLin.Models
{
    /// <summary>
    /// A file on the receiver as the file lists show it; IsSelected is the tick on the row.
    /// </summary>
    public class ReceiverFileInfo : INotifyPropertyChanged
    {
        private bool isSelected;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Filename { get; set; }

        public DateTime Created { get; set; }

        /// <summary>The size as text, e.g. "1 MB".</summary>
        public string Size { get; set; }

        public IReceiverFile FileObject { get; set; }

        public bool IsSelected
        {
            get => isSelected;
            set
            {
                if (value == isSelected)
                {
                    return;
                }
                isSelected = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsSelected)));
            }
        }
    }
}
