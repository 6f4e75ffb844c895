/*
 * Values for OpenedStatistic's "type" field; the EnumMember values set the lowercase names that
 * StringEnumConverter writes.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json.Serialization;

namespace Domain.Messages
{
    public enum OpenMode
    {
        [EnumMember(Value = "shortcut")]
        Shortcut,
        [EnumMember(Value = "notification")]
        Notification,
        [EnumMember(Value = "appicon")]
        AppIcon
    }
}
