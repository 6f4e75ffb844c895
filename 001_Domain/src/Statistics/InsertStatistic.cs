/*
 * Statistic with event type "insert" and no extra data of its own.
 */
namespace Domain.Statistics
{
    public class InsertStatistic : Statistic
    {
        public InsertStatistic() : base("insert")
        {
        }
    }
}
