/*
 * Statistic for the open event that adds an open mode, a process string and a shortcut time,
 * serialized as type, process and shortcutTime.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Domain.Messages
{
    public sealed class OpenedStatistic : Statistic
    {
        /// <summary>
        /// The converter writes the mode's name, such as "appicon", instead of its integer.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        [JsonProperty("type")]
        public OpenMode Mode { get; set; }

        [JsonProperty("process")]
        public string Process { get; set; }

        [JsonProperty("shortcutTime")]
        public double ShortcutTime { get; set; }

        public OpenedStatistic()
        {
            EventType = EventTypes.opened;
        }

        public override string ToString()
        {
            // Only Mode is appended; Process and ShortcutTime are left out of the text.
            return base.ToString() + $",{nameof(Mode)}:{Mode}";
        }
    }
}
