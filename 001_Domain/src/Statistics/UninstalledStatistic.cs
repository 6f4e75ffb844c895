/*
 * Statistic with event type "uninstall" and no extra data of its own.
 */
namespace Domain.Statistics
{
    public sealed class UninstalledStatistic : Statistic
    {
        public UninstalledStatistic() : base("uninstall")
        {
        }
    }
}
