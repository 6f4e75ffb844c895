using System;

namespace Service.Contracts.Data
{
    /// <summary>
    /// The window that has the focus now, and the process it belongs to.
    /// </summary>
    public sealed class ActiveWindow
    {
        public ActiveWindow(IntPtr windowHandle, int activeWindowProcessId, bool isOwnWindow)
        {
            WindowHandle = windowHandle;
            ActiveWindowProcessId = activeWindowProcessId;
            IsOwnWindow = isOwnWindow;
        }

        public IntPtr WindowHandle { get; }

        public int ActiveWindowProcessId { get; }

        public bool IsOwnWindow { get; }
    }
}
