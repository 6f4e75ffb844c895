/*
 * Statistic for the insert event, with no fields beyond the base payload.
 */
namespace Domain.Messages
{
    public class InsertStatistic : Statistic
    {
        public InsertStatistic()
        {
            EventType = EventTypes.insert;
        }
    }
}
