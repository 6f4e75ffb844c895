/*
 * Statistic for the start event, keeping every base default.
 */
namespace Domain.Messages
{
    public class AppStartedStatistic : Statistic
    {
        public AppStartedStatistic()
        {
            EventType = EventTypes.appStarted;
        }
    }
}
