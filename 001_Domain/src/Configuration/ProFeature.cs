/*
 * Wraps a setting whose effective value depends on login state: logged-out users see the fixed
 * free-user value, logged-in users see the stored raw value, and every change to either input
 * raises a change notice for CurrentValue.
 */
using Domain.Common;


namespace Domain.Configuration
{
    public class ProFeature<T> : ModelBase
    {
        private bool isLoggedInValue;
        private T rawValue;
        private readonly T freeUserValue;

        internal ProFeature(T freeUserValue)
        {
            this.freeUserValue = freeUserValue;
        }

        internal void OnLoginChanged(bool isLoggedIn)
        {
            isLoggedInValue = isLoggedIn;
            RaisePropertyChanged(nameof(CurrentValue));
        }

        public T CurrentValue => isLoggedInValue ?
            RawValue :
            freeUserValue;

        public T RawValue {
            get => rawValue;
            set
            {
                SetAndRaisePropertyChanged(ref rawValue, value);
                RaisePropertyChanged(nameof(CurrentValue));
            }
        }
    }
}
