/*
 * Raises PasteDisabled whenever the foreground window switches to a different window, as reported
 * by the active window listener. Windows of this application and windows owned by an explorer
 * process are skipped entirely. Skipped windows also leave the remembered handle unchanged, so
 * going from window A to an own window and back to A raises nothing.
 */
using System;
using System.Diagnostics;
using Service.Contracts.Data;
using Service.Contracts.Interfaces;

namespace Presentation.Browser
{
    public class DisablePasteStrategy
    {
        private static readonly string explorerProcessName = "explorer";
        private readonly IActiveWindowListener activeWindowListener;
        /// <summary>
        /// Handle of the last foreground window that was not skipped. It starts as IntPtr.Zero, so
        /// the first counted window with a nonzero handle raises the event.
        /// </summary>
        private IntPtr previousWindowHandle;

        /// <summary>
        /// Initialised with an empty handler, so raising it never needs a null check.
        /// </summary>
        public event EventHandler<EventArgs> PasteDisabled = (sender, e) => { };

        public DisablePasteStrategy(IActiveWindowListener activeWindowListener)
        {
            this.activeWindowListener = activeWindowListener;
            this.activeWindowListener.ActiveWindowChanged += ActiveWindowChanged;
        }

        private void ActiveWindowChanged(object sender, ActiveWindow e)
        {
            if (IgnoreWindowForPasteDisable(e))
            {
                return;
            }

            if (previousWindowHandle != e.WindowHandle)
            {
                PasteDisabled(this, EventArgs.Empty);
            }

            previousWindowHandle = e.WindowHandle;
        }

        private bool IgnoreWindowForPasteDisable(ActiveWindow activeWindow)
        {
            return activeWindow.IsOwnWindow || IsExplorerWindow(activeWindow);
        }

        private bool IsExplorerWindow(ActiveWindow activeWindow)
        {
            try
            {
                // Throws when the process has already exited or cannot be opened; the catch below
                // then treats the window as not skipped.
                using (var process = Process.GetProcessById(activeWindow.ActiveWindowProcessId))
                {
                    // ProcessName has no ".exe" suffix, and == is an exact, case-sensitive match
                    // against "explorer".
                    return process.ProcessName == explorerProcessName;
                }
            }
            catch
            {
                return false;
            }
        }
    }
}
