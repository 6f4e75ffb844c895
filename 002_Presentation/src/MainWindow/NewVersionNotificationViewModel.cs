/*
 * Offers a restart once a new version is available. The message is formatted once from
 * app_new_version_restart with the given version string, and the Restart command calls
 * IRestart.Restart.
 */
using System;
using Library.Presentation;
using Localization.Views;
using Presentation.Contracts.Interfaces;

namespace Presentation.MainWindow
{
    public class NewVersionNotificationViewModel : ViewModelBase
    {
        private readonly IRestart restart;

        public NewVersionNotificationViewModel(IRestart restart, string newVersion)
        {
            this.restart = restart ?? throw new ArgumentNullException(nameof(restart));
            Text = string.Format(Texts.app_new_version_restart, newVersion);
            Restart = new SimpleCommand(RestartExecute);
        }

        public SimpleCommand Restart { get; }

        public string Text { get; }

        private void RestartExecute()
        {
            restart.Restart();
        }
    }
}
