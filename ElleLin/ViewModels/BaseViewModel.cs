/*
 * Base for view models: a bindable Title plus a protected OnPropertyChanged that derived classes
 * call, which takes the caller's property name by default.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace ElleLin.ViewModels
{
    public class BaseViewModel : INotifyPropertyChanged
    {
        private string title = string.Empty;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Title
        {
            get => title;
            set
            {
                // Raised on every set, even when the title is unchanged.
                title = value;
                OnPropertyChanged();
            }
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
