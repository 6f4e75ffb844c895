using System;
using System.Reactive.Linq;
using System.Reactive.Subjects;

namespace Library.Events
{
    /// <summary>
    /// Delivers every published message to the subscribers that observe its type.
    /// </summary>
    public sealed class EventAggregator : IEventAggregator
    {
        private readonly ISubject<object> messages = Subject.Synchronize(new Subject<object>());

        public void Publish<T>(T message) => messages.OnNext(message);

        public IObservable<T> Observe<T>() => messages.OfType<T>();
    }
}
