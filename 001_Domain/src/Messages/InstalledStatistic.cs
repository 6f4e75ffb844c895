/*
 * Statistic for the install event, with no fields beyond the base payload.
 */
namespace Domain.Messages
{
    public sealed class InstalledStatistic : Statistic
    {
        public InstalledStatistic()
        {
            EventType = EventTypes.installed;
        }
    }
}
