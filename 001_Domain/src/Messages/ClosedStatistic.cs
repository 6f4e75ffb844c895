/*
 * Statistic for the closed event that carries a process string, serialized as "process", and is
 * only marked for sending while Process is set.
 */
using Newtonsoft.Json;

namespace Domain.Messages
{
    public sealed class ClosedStatistic : Statistic
    {
        [JsonProperty("process")]
        public string Process { get; set; }

        [JsonIgnore]
        public override bool ShouldBeSent => Process != null;

        public ClosedStatistic()
        {
            EventType = EventTypes.closed;
        }

        public override string ToString()
        {
            // A null Process adds nothing after the "Process:" label.
            return base.ToString() + ",Process:" + Process;
        }
    }
}
