/*
 * Abstract base for usage statistics: a required event type, a UTC time taken at construction, a
 * user id and client information. Subclasses can override ShouldBeSent to hold back incomplete
 * events.
 */
using System;
using Domain.Common;

namespace Domain.Statistics
{
    public abstract class Statistic
    {
        protected Statistic(string eventType) => EventType = eventType ?? throw new ArgumentNullException(nameof(eventType));

        public virtual bool ShouldBeSent => true;
        public string EventType { get; }
        public DateTime Time { get; } = DateTime.UtcNow;
        public Guid UserId { get; set; }
        public ClientInformation ClientInformation { get; } = new ClientInformation();

        public override string ToString()
        {
            return GetType().FullName + " EventType:" + EventType;
        }
    }
}
