using System;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Localization.Views;
using Presentation.Contracts.Interfaces;

namespace App.Views
{
    /// <summary>
    /// Joins the notification-area icon and its menu to the tray view model.
    /// </summary>
    public static class TrayIcon
    {
        public static void Show(NotifyIcon notifyIcon, ITrayIconViewModel viewModel)
        {
            using (var art = Assembly.GetExecutingAssembly().GetManifestResourceStream("tray.ico"))
            {
                notifyIcon.Icon = new Icon(art);
            }

            notifyIcon.Text = Texts.app_name;
            var menu = new ContextMenuStrip();
            menu.Items.Add(Texts.tray_pause_one_hour, null, Later(viewModel.PauseForOneHour));
            menu.Items.Add(Texts.tray_deactivate_until_restart, null, Later(viewModel.DeactivateUntilRestart));
            var reactivate = menu.Items.Add(Texts.tray_reactivate, null, Later(viewModel.Reactivate));
            menu.Items.Add(Texts.tray_quit, null, Later(viewModel.Stop));
            menu.Opening += (sender, e) => reactivate.Visible = !viewModel.IsActive;
            notifyIcon.ContextMenuStrip = menu;
            notifyIcon.MouseClick += (sender, e) =>
            {
                if (e.Button == MouseButtons.Left)
                {
                    viewModel.IconClick.Execute(null);
                }
            };
            notifyIcon.Visible = true;
        }

        /// <summary>
        /// Runs the action after the menu has closed, so a dialog or the end of the message loop
        /// does not happen inside the menu's own loop.
        /// </summary>
        private static EventHandler Later(Action action)
        {
            var context = SynchronizationContext.Current;
            return (sender, e) => context.Post(_ => action(), null);
        }
    }
}
