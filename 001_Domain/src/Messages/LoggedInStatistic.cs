/*
 * Statistic for the login event, with no fields beyond the base payload.
 */
namespace Domain.Messages
{
    public sealed class LoggedInStatistic : Statistic
    {
        public LoggedInStatistic()
        {
            EventType = EventTypes.loggedIn;
        }
    }
}
