using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Domain.Messages
{
    /// <summary>
    /// Written as a string by the converter on OpenedStatistic.Mode.
    /// </summary>
    public enum OpenMode
    {
        [JsonProperty("shortcut")]
        Shortcut,
        [JsonProperty("notification")]
        Notification,
        [JsonProperty("appicon")]
        AppIcon
    }
}
