/*
 * Gives the current time behind an interface; TimeProvider reads the local clock.
 */
using System;

namespace Library.Scheduling
{
    public interface ITimeProvider
    {
        DateTimeOffset Now { get; }
    }

    public sealed class TimeProvider : ITimeProvider
    {
        public DateTimeOffset Now => DateTimeOffset.Now;
    }
}
