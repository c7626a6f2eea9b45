/*
 * Base view model that tells bound views which property changed.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Bank_WPF.ViewModels
{
    public class BaseViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// Called from a property setter without an argument, it sends that property's name.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

    }
}
