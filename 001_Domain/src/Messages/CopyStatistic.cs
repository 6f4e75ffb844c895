/*
 * Statistic for the copy event, with no fields beyond the base payload.
 */
namespace Domain.Messages
{
    public class CopyStatistic : Statistic
    {
        public CopyStatistic()
        {
            EventType = EventTypes.copy;
        }
    }
}
