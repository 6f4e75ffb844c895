/*
 * Statistic with event type "copy" and no extra data of its own.
 */
namespace Domain.Statistics
{
    public class CopyStatistic : Statistic
    {
        public CopyStatistic() : base("copy")
        {
        }
    }
}
