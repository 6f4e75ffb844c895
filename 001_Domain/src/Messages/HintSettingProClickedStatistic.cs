/*
 * Statistic for the popup_setting_pro_click event, with no extra fields.
 */
namespace Domain.Messages
{
    public class HintSettingProClickedStatistic : Statistic
    {
        public HintSettingProClickedStatistic()
        {
            EventType = EventTypes.hintSettingProClicked;
        }
    }
}
