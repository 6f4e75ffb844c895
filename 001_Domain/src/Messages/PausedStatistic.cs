/*
 * Statistic for the paused event that carries a duration, serialized as "duration" and appended to
 * ToString.
 */
using Newtonsoft.Json;

namespace Domain.Messages
{
    public sealed class PausedStatistic : Statistic
    {
        [JsonProperty("duration")]
        public double Duration { get; set; }

        public PausedStatistic()
        {
            EventType = EventTypes.paused;
        }

        public override string ToString()
        {
            return base.ToString() + $",{nameof(Duration)}:{Duration}";
        }
    }
}
