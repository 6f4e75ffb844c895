/*
 * Statistic of type "paused" carrying the pause length. Duration stays zero unless it is set.
 */
namespace Domain.Statistics
{
    public sealed class PausedStatistic : Statistic
    {
        public PausedStatistic() : base("paused")
        {
        }

        public System.TimeSpan Duration { get; set; }

        public override string ToString()
        {
            return base.ToString() + string.Format(",{0}:{1}", nameof(Duration), Duration);
        }
    }
}
