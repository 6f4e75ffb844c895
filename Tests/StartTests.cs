/*
 * Covers state that must outlive a restart: sign-in, settings with the exclusion list, and the
 * quit confirmation with its don't-show-again flag. Each Repository() call reads the same temp
 * folder anew, so a new repository or menu acts as the next start of the app. Sign-in goes through
 * the real login client to the fake account server. Quitting goes through the tray view model,
 * with dialogs scripted by UserAnswers.
 */
using System;
using System.IO;
using System.Security;
using Domain.Configuration;
using Library;
using Library.Events;
using Newtonsoft.Json;
using Presentation;
using Presentation.Contracts.Data;
using Presentation.Contracts.Interfaces;
using Presentation.Feedback;
using Presentation.MainWindow;
using Repository.Contracts.Exceptions;
using Service.Account;
using Service.Settings;
using Xunit;

namespace Tests
{
    public class StartTests : IDisposable
    {
        private readonly string folder = Directory.CreateTempSubdirectory().FullName;
        private readonly EventAggregator events = new EventAggregator();
        private readonly Recorder recorder = new Recorder();

        public void Dispose() => Directory.Delete(folder, true);

        private SettingsRepository Repository() => new SettingsRepository(events, new Clock(), folder);

        /// <summary>
        /// Login takes its password as a SecureString, so the test text is copied in one character
        /// at a time.
        /// </summary>
        private static SecureString Password(string text)
        {
            var password = new SecureString();
            foreach (var character in text)
            {
                password.AppendChar(character);
            }

            return password;
        }

        /// <summary>
        /// Each call builds a fresh menu, which reads the stored login from the repository it is
        /// given.
        /// </summary>
        private MenuBarViewModel Menu(SettingsRepository repository) =>
            new MenuBarViewModel(recorder, events, recorder, new LoginClient(new AccountServer(), repository), recorder, recorder, recorder);

        [Fact]
        public void SignInIsRefusedThenAcceptedAndKeptForTheNextStart()
        {
            var menu = Menu(Repository());
            Assert.False(menu.IsLoggedIn);
            menu.IsLoginOpen = true;
            menu.EMail = "anna@example.test";

            menu.Login.Execute(Password("wrong"));
            // The login exception's message reaches the menu unchanged, and the login panel stays
            // open.
            Assert.Equal("wrong pair", menu.ErrorText);
            Assert.True(menu.IsLoginOpen);

            menu.Login.Execute(Password("secret"));
            Assert.True(menu.IsLoggedIn);
            Assert.False(menu.IsLoginOpen);
            Assert.Equal("Anna", menu.LoggedInUser.Name);

            // A new repository sees the token from the first sign-in, because StayLoggedIn was
            // left at its default.
            var nextStart = Menu(Repository());
            Assert.Equal("token-7", nextStart.LoggedInUser.Token);

            nextStart.Logout.Execute(null);
            Assert.False(nextStart.IsLoggedIn);
            // Logout also removes the stored login, so a later start is signed out.
            Assert.False(Menu(Repository()).IsLoggedIn);
        }

        [Fact]
        public void SignInWithoutStayingIsNotKept()
        {
            var menu = Menu(Repository());
            menu.EMail = "anna@example.test";
            // With StayLoggedIn off, the sign-in holds for this menu only.
            menu.StayLoggedIn = false;

            menu.Login.Execute(Password("secret"));

            Assert.True(menu.IsLoggedIn);
            Assert.False(Menu(Repository()).IsLoggedIn);
        }

        [Fact]
        public void SettingsAndExclusionListSurviveASave()
        {
            var program = Path.Combine(folder, "editor.exe");
            // The exclusion entry points at a file that exists on disk.
            File.WriteAllText(program, "");
            var repository = Repository();
            var settings = repository.GetSettings();
            Assert.True(repository.IsInitialized);
            settings.HintDisplayTime = 4000;
            settings.UserPreferences.ExitWithoutPrompt = true;
            var editor = new ProcessInfo("editor", "editor.exe", program, "Editor");
            // True means the entry was new.
            Assert.True(settings.AddProcessToBlacklist(editor));
            // The repository call records the same entry for the saved file.
            repository.AddProcessToBlacklist(editor);

            var reloaded = Repository();
            var loaded = reloaded.GetSettings();

            // The display time is stored as an unsigned number.
            Assert.Equal(4000u, loaded.HintDisplayTime);
            Assert.True(loaded.UserPreferences.ExitWithoutPrompt);
            var entry = Assert.Single(loaded.ProcessBlacklist);
            Assert.Equal(("editor", "editor.exe", program, "Editor"), (entry.ProcessName, entry.ExeName, entry.FileName, entry.DisplayName));
            Assert.True(loaded.IsProcessBlacklisted(editor));

            // Removal matches the same process info and reports true when an entry was removed.
            // The repository call saves the removal, which a fresh load confirms.
            Assert.True(loaded.RemoveProcessFromBlacklist(editor));
            reloaded.RemoveProcessFromBlacklist(editor);
            Assert.Empty(Repository().GetSettings().ProcessBlacklist);
        }

        [Fact]
        public void UnreadableSettingsFileIsARepositoryError()
        {
            // Malformed JSON in the settings file surfaces as a RepositoryException.
            File.WriteAllText(Path.Combine(folder, "settings.json"), "{ not json");

            Assert.Throws<RepositoryException>(() => Repository().GetSettings());
        }

        /// <summary>
        /// Scripted dialog: Display ticks or clears the don't-show-again box and presses OK or
        /// Cancel on the real view model, and Result reports what that view model decided.
        /// </summary>
        private sealed class UserAnswers : IResultDialog
        {
            private readonly CloseDialogViewModel viewModel;
            private readonly bool doNotShowAgain;
            private readonly bool ok;

            public UserAnswers(CloseDialogViewModel viewModel, bool doNotShowAgain, bool ok)
            {
                this.viewModel = viewModel;
                this.doNotShowAgain = doNotShowAgain;
                this.ok = ok;
            }

            public DialogResult Result => viewModel.Result;

            public void Display()
            {
                viewModel.DoNotShowAgain = doNotShowAgain;
                (ok ? viewModel.PositiveCommand : viewModel.NegativeCommand).Execute(null);
            }
        }

        [Fact]
        public void QuitFromTheTrayEndsOnlyOnOkAndKeepsDoNotShowAgain()
        {
            var repository = Repository();
            var settings = repository.GetSettings();
            // Writing the flag saves the settings at once, so the value can be checked through a
            // new repository.
            var flag = new Property<bool>(() => settings.UserPreferences.ExitWithoutPrompt, value =>
            {
                settings.UserPreferences.ExitWithoutPrompt = value;
                repository.SaveSettings();
            });
            // The recorder serves as the dialog factory, so each Stop shows whatever
            // recorder.Dialog builds.
            var tray = new TrayIconViewModel(events, new NoWindows(), repository, recorder, recorder);

            recorder.Dialog = () => new UserAnswers(new CloseDialogViewModel(flag), false, ok: false);
            // Cancel keeps the app running.
            tray.Stop();
            Assert.DoesNotContain("shutdown", recorder.Calls);

            recorder.Dialog = () => new UserAnswers(new CloseDialogViewModel(flag), true, ok: true);
            tray.Stop();
            Assert.Contains("shutdown", recorder.Calls);
            // The box was ticked on the accepted dialog, and the flag reached the file.
            Assert.True(Repository().GetSettings().UserPreferences.ExitWithoutPrompt);
        }

        [Fact]
        public void OpenedStatisticWritesItsModeInLowerCase()
        {
            var json = JsonConvert.SerializeObject(new Domain.Messages.OpenedStatistic { Mode = Domain.Messages.OpenMode.AppIcon });

            // The mode is written under the name "type" with a lower-case value.
            Assert.Contains("\"type\":\"appicon\"", json);
        }

        /// <summary>
        /// A window display that shows nothing and has no open hint.
        /// </summary>
        private sealed class NoWindows : IDisplayWindows
        {
            public ITranslationRequestView CurrentHint => null;

            public void DisplayHint(Service.Contracts.Interfaces.ITranslationRequest translationRequest) { }

            public void CloseHint() { }

            public void DisplayMainWindow(bool focus) { }

            public void CloseMainWindow() { }
        }
    }
}
