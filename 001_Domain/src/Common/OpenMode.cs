/*
 * Four named modes with implicit values 0 to 3, so Shortcut is the default.
 */
namespace Domain.Common
{
    public enum OpenMode
    {
        Shortcut,
        Notification,
        AppIcon,
        CopyPopup
    }
}
