/*
 * Statistic with event type "login" and no extra data of its own.
 */
namespace Domain.Statistics
{
    public sealed class LoggedInStatistic : Statistic
    {
        public LoggedInStatistic() : base("login")
        {
        }
    }
}
