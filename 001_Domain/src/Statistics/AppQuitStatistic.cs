/*
 * Statistic with event type "quit" and no extra data of its own.
 */
namespace Domain.Statistics
{
    public class AppQuitStatistic : Statistic
    {
        public AppQuitStatistic() : base("quit")
        {
        }
    }
}
