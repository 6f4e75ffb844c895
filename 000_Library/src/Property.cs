using System;

namespace Library
{
    /// <summary>
    /// A value read and written through the given accessors, so a view model can change a value
    /// that another object owns.
    /// </summary>
    public sealed class Property<T>
    {
        private readonly Func<T> get;
        private readonly Action<T> set;

        public Property(Func<T> get, Action<T> set)
        {
            this.get = get ?? throw new ArgumentNullException(nameof(get));
            this.set = set ?? throw new ArgumentNullException(nameof(set));
        }

        public T Value
        {
            get => get();
            set => set(value);
        }
    }
}
