/*
 * Statistic of type "open" with a mode, a process and a shortcut time. Its ToString adds only
 * Mode.
 */
using Domain.Common;

namespace Domain.Statistics
{
    public sealed class OpenedStatistic : Statistic
    {
        public OpenedStatistic() : base("open")
        {
        }

        public OpenMode Mode { get; set; }
        public string Process { get; set; }
        public System.TimeSpan ShortcutTime { get; set; }

        public override string ToString()
        {
            return base.ToString() + string.Format(",{0}:{1}", nameof(Mode), Mode);
        }
    }
}
