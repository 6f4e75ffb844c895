/*
 * Statistic sent as win_shortcut_pro_cta, with no fields beyond the base payload.
 */
using Newtonsoft.Json;

namespace Domain.Messages
{
    public sealed class ShortcutCallToActionStatistic : Statistic
    {
        public ShortcutCallToActionStatistic()
        {
            EventType = EventTypes.shortcutCta;
        }
    }
}
