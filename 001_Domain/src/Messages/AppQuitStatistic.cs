/*
 * Statistic for the quit event that turns SendAsync off, overriding the base default of true.
 */
namespace Domain.Messages
{
    public class AppQuitStatistic : Statistic
    {
        public AppQuitStatistic()
        {
            EventType = EventTypes.appQuit;
        }

        [Newtonsoft.Json.JsonIgnore]
        public override bool SendAsync => false;
    }
}
