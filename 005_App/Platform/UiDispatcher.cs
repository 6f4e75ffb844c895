/*
 * Runs an action synchronously on the thread that created the given control, and calls it directly
 * when already on that thread.
 */
using System;
using System.Windows.Forms;
using Service.Contracts.Interfaces;

namespace App.Platform
{
    /// <summary>
    /// Runs actions on the thread of the main window.
    /// </summary>
    public sealed class UiDispatcher : IUiDispatcher
    {
        private readonly Control control;

        public UiDispatcher(Control control)
        {
            this.control = control;
        }

        public void Invoke(Action action)
        {
            if (control.InvokeRequired)
            {
                // Control.Invoke blocks until the UI thread has run the action; it needs the
                // control's handle to exist, which Program forces at start.
                control.Invoke(action);
            }
            else
            {
                action();
            }
        }
    }
}
