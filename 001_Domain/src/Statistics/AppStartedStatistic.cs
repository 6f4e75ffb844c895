/*
 * Statistic with event type "start" and no extra data of its own.
 */
namespace Domain.Statistics
{
    public class AppStartedStatistic : Statistic
    {
        public AppStartedStatistic() : base("start")
        {
        }
    }
}
