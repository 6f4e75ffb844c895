using System;
using System.Reactive.Disposables;

namespace Library.Extensions
{
    public static class DisposableExtensions
    {
        /// <summary>
        /// Hands the subscription to the composite, which disposes it together with the others.
        /// </summary>
        public static void DisposeLaterBy(this IDisposable disposable, CompositeDisposable disposables)
        {
            disposables.Add(disposable);
        }
    }
}
