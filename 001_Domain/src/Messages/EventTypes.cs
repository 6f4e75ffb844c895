/*
 * Event name strings that each Statistic subclass assigns to EventType in its constructor; they
 * become the JSON "event" value.
 */
namespace Domain.Messages
{
    static class EventTypes
    {
        internal static readonly string appQuit = "quit";
        internal static readonly string appStarted = "start";
        /// <summary>
        /// The closed statistic is sent as "closed_fast", not "closed".
        /// </summary>
        internal static readonly string closed = "closed_fast";
        internal static readonly string copy = "copy";
        internal static readonly string hintSettingProClicked = "popup_setting_pro_click";
        internal static readonly string insert = "insert";
        internal static readonly string installed = "install";
        internal static readonly string loggedIn = "login";
        internal static readonly string opened = "open";
        internal static readonly string paused = "paused";
        internal static readonly string uninstalled = "uninstall";
        /// <summary>
        /// The wire name is lowercase with underscores, unlike the camel-case field name.
        /// </summary>
        internal static readonly string shortcutCta = "win_shortcut_pro_cta";
    }
}
