using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace SubtitleTranscription.UIManager
{
    /// <summary>
    /// Base of the view models: raises PropertyChanged so the x:Bind views refresh.
    /// </summary>
    public class BindableBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Stores the value and notifies, only when it differs from the stored one.
        /// </summary>
        protected bool Set<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value))
            {
                return false;
            }
            storage = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
