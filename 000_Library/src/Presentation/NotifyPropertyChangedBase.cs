/*
 * Base for bindable objects: it raises PropertyChanged by name, and a setter helper compares old
 * and new values with the type's default equality before storing and raising.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Library.Presentation
{
    public abstract class NotifyPropertyChangedBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            // When no handler is attached the event is null and nothing is raised.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Stores the value and raises the change, but only when the value really changed.
        /// </summary>
        protected bool SetAndRaisePropertyChanged<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            // Example: setting 5 over 5 returns false with no event, while setting 5 over 3
            // stores, raises and returns true, so a setter can run follow-up work only on a real
            // change.
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }

            field = value;
            RaisePropertyChanged(propertyName);
            return true;
        }
    }
}
