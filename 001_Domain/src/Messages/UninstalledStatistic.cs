/*
 * Statistic for the uninstall event that, like the quit event, sets SendAsync to false.
 */
using Newtonsoft.Json;

namespace Domain.Messages
{
    public sealed class UninstalledStatistic : Statistic
    {
        public UninstalledStatistic()
        {
            EventType = EventTypes.uninstalled;
        }

        [JsonIgnore]
        public override bool SendAsync => false;
    }
}
