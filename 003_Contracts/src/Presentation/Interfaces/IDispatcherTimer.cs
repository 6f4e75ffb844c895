using System;

namespace Presentation.Contracts.Interfaces
{
    public interface IDispatcherTimerFactory
    {
        /// <summary>
        /// A stopped timer that calls the action on the UI thread after each interval.
        /// </summary>
        IDispatcherTimer Create(TimeSpan interval, Action tick);
    }

    public interface IDispatcherTimer
    {
        TimeSpan Interval { get; set; }

        void Start();

        void Stop();

        /// <summary>
        /// Starts the interval anew, whether or not the timer was running.
        /// </summary>
        void Restart();
    }
}
