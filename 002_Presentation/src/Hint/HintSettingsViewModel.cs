/*
 * Backs the settings menu of the copy popup hint for one source process. Most commands change the
 * Settings object read once from the repository at construction, persist through the repository,
 * and then close the hint. ShowBlacklist instead opens the main window on its settings page and
 * leaves the hint open.
 */
using Domain.Configuration;
using Library.Presentation;
using Presentation.Contracts.Interfaces;
using Repository.Contracts.Interfaces;

namespace Presentation.Hint
{
    public class HintSettingsViewModel : ViewModelBase
    {
        private readonly ProcessInfo processInfo;
        private readonly IDisplayMainWindowPages displayMainWindowPages;
        private readonly IDisplayWindows displayWindows;
        private readonly ISettingsRepository settingsRepository;
        private readonly Settings settings;

        /// <summary>
        /// Derived from the shared Settings on every read rather than stored here.
        /// </summary>
        public bool IsPaused => !settings.IsActive;

        public HintSettingsViewModel(
            ISettingsRepository settingsRepository,
            IDisplayWindows displayWindows,
            IDisplayMainWindowPages displayMainWindowPages,
            ProcessInfo requestProcessInfo)
        {
            this.displayMainWindowPages = displayMainWindowPages;
            this.displayWindows = displayWindows;
            this.settingsRepository = settingsRepository;

            settings = this.settingsRepository.GetSettings();
            processInfo = requestProcessInfo;

            // Can execute only when the hint's process is the current process, as reported by
            // processInfo.IsCurrentProcess.
            AddProcessToBlacklist = new SimpleCommand(AddProcessToBlacklistExecute, () => processInfo.IsCurrentProcess);
            DeactivateUntilRestart = new SimpleCommand(DeactivateUntilRestartExecute);
            PauseOneHour = new SimpleCommand(PauseOneHourExecute);
            ShowBlacklist = new SimpleCommand(ShowBlacklistExecute);
        }

        public SimpleCommand AddProcessToBlacklist { get; }

        public SimpleCommand DeactivateUntilRestart { get; }

        public SimpleCommand PauseOneHour { get; }

        public SimpleCommand ShowBlacklist { get; }

        public bool IsSvcHostedProcess => processInfo.IsSvcHostedProcess;

        public string ProcessDisplayName => processInfo.DisplayName;

        private void AddProcessToBlacklistExecute()
        {
            // The repository entry is written only when the in-memory settings return true for the
            // addition; the hint closes either way.
            if (settings.AddProcessToBlacklist(processInfo))
            {
                settingsRepository.AddProcessToBlacklist(processInfo);
            }

            displayWindows.CloseHint();
        }

        /// <summary>
        /// Changes the settings, saves through the repository, then closes the hint;
        /// PauseOneHourExecute follows the same order.
        /// </summary>
        private void DeactivateUntilRestartExecute()
        {
            settings.DeactivateUntilRestart();
            SaveSettings();
            displayWindows.CloseHint();
        }

        private void PauseOneHourExecute()
        {
            settings.PauseOneHour();
            SaveSettings();
            displayWindows.CloseHint();
        }

        private void SaveSettings()
        {
            settingsRepository.SaveSettings();
        }

        public void ShowBlacklistExecute()
        {
            // Shows the main window first, passing false, and then switches it to the settings
            // page.
            displayWindows.DisplayMainWindow(false);
            displayMainWindowPages.ShowSettings();
        }
    }
}
