/*
 * Base payload for every event: each subclass sets EventType in its constructor, Newtonsoft writes
 * the shared fields under the JSON names given, and ShouldBeSent and SendAsync stay out of the
 * JSON so subclasses can override them.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;

namespace Domain.Messages
{
    public abstract class Statistic
    {
        [JsonProperty("event")]
        public string EventType { get; set; }

        /// <summary>
        /// Serialized as "instanceId" even though the property is named UserId.
        /// </summary>
        [JsonProperty("instanceId")]
        public Guid UserId { get; set; }

        [JsonProperty("appVersion")]
        public string AppVersion { get; set; }

        [JsonProperty("osVersion")]
        public string OSVersion { get; set; }

        [JsonProperty("time")]
        public DateTime Time { get; set; } = DateTime.UtcNow;

        [JsonIgnore]
        public virtual bool ShouldBeSent => true;

        [JsonIgnore]
        public virtual bool SendAsync => true;

        public override string ToString()
        {
            return GetType().FullName + " EventType:" + EventType;
        }
    }
}
