/*
 * Wraps a Windows Forms timer, whose ticks run on the UI thread, behind the timer interface, and
 * adds a factory for it. Intervals are clamped to the range that timer accepts.
 */
using System;
using Presentation.Contracts.Interfaces;

namespace App.Platform
{
    /// <summary>
    /// A Windows Forms timer, which ticks on the UI thread.
    /// </summary>
    public sealed class DispatcherTimer : IDispatcherTimer
    {
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();

        public DispatcherTimer(TimeSpan interval, Action tick)
        {
            Interval = interval;
            timer.Tick += (sender, e) => tick();
        }

        public TimeSpan Interval
        {
            get => TimeSpan.FromMilliseconds(timer.Interval);
            // The Forms timer rejects intervals below 1 ms, so the value is clamped to
            // 1..int.MaxValue ms. For example, TimeSpan.Zero becomes 1 ms and 2.7 ms becomes 2.
            set => timer.Interval = Math.Max(1, (int)Math.Min(int.MaxValue, value.TotalMilliseconds));
        }

        public void Start() => timer.Start();

        public void Stop() => timer.Stop();

        /// <summary>
        /// Stopping and then starting makes the full interval count again from now.
        /// </summary>
        public void Restart()
        {
            timer.Stop();
            timer.Start();
        }
    }

    public sealed class DispatcherTimerFactory : IDispatcherTimerFactory
    {
        public IDispatcherTimer Create(TimeSpan interval, Action tick) => new DispatcherTimer(interval, tick);
    }
}
