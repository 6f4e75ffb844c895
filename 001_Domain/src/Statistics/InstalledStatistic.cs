/*
 * Statistic with event type "install" and no extra data of its own.
 */
namespace Domain.Statistics
{
    public sealed class InstalledStatistic : Statistic
    {
        public InstalledStatistic() : base("install")
        {
        }
    }
}
