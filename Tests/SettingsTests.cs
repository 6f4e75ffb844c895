/*
 * Exercises the settings page against a real repository in a temp folder. Each Repository() call
 * makes a new repository on the same folder, so a second one sees only what the first saved. The
 * recorder stands in for the page's other services, and the shared clock decides when a pause has
 * ended.
 */
using System;
using System.IO;
using Library.Events;
using Presentation.Pages.Settings;
using Service.Contracts.Data;
using Service.Copy;
using Service.Settings;
using Xunit;

namespace Tests
{
    public class SettingsTests : IDisposable
    {
        private readonly string folder = Directory.CreateTempSubdirectory().FullName;
        private readonly Recorder recorder = new Recorder();
        private readonly Clock clock = new Clock();

        public void Dispose() => Directory.Delete(folder, true);

        private SettingsRepository Repository() => new SettingsRepository(new EventAggregator(), clock, folder);

        /// <summary>
        /// The hotkey detector is created from the same settings the page edits.
        /// </summary>
        private SettingsViewModel Page(SettingsRepository repository) =>
            new SettingsViewModel(recorder, repository, recorder, recorder, clock, new HotkeyDetector(repository.GetSettings()), recorder);

        [Fact]
        public void ChangesOnThePageAreSavedAndTheShortcutIsTheOneDetectedAfterAReload()
        {
            var page = Page(Repository());
            page.IsDirectTranslationActive = false;
            page.ShortcutSettings.IsCustomHotkeyActive = true;
            page.ShortcutSettings.IsAltActive = true;
            page.ShortcutSettings.ShortcutText = "k";
            // Nothing reaches disk before SaveSettings, and the reload below reads the saved file.
            page.SaveSettings();

            var reloaded = Repository().GetSettings();
            Assert.False(reloaded.IsDirectTranslationActive);
            var detector = new HotkeyDetector(reloaded);
            Assert.Equal(Key.K, detector.Key);
            // Control stays part of the custom shortcut when Alt is added.
            Assert.Equal(ModifierKey.Control | ModifierKey.Alt, detector.ModifierKey);
        }

        [Fact]
        public void TurningTheCustomShortcutOffGoesBackToCtrlC()
        {
            var repository = Repository();
            // A detector already set to Shift+F5 makes the page start with the custom shortcut on.
            var detector = new HotkeyDetector(repository.GetSettings()) { Key = Key.F5, ModifierKey = ModifierKey.Shift };
            var page = new SettingsViewModel(recorder, repository, recorder, recorder, clock, detector, recorder);
            Assert.True(page.ShortcutSettings.IsCustomHotkeyActive);

            // Switching the custom shortcut off resets the detector itself, not only the text
            // shown on the page.
            page.ShortcutSettings.IsCustomHotkeyActive = false;

            Assert.Equal((Key.C, ModifierKey.Control), (detector.Key, detector.ModifierKey));
            Assert.Equal("C", page.ShortcutSettings.ShortcutText);
        }

        [Fact]
        public void HintTimeIsClampedAtBothEnds()
        {
            var repository = Repository();
            var page = Page(repository);
            var hint = new SettingsHintDisplayViewModel(recorder, page, repository.GetSettings());

            // Values below the 2000 ms minimum or above the 10000 ms maximum are pulled to the
            // nearest bound.
            hint.HintDisplayTime = 500;
            Assert.Equal(2000, hint.HintDisplayTime);
            hint.HintDisplayTime = 15000;
            Assert.Equal(10000, hint.HintDisplayTime);
        }

        [Fact]
        public void PauseEndsAfterAnHourOrOnReactivate()
        {
            var repository = Repository();
            var settings = repository.GetSettings();
            var page = Page(repository);

            page.IsPausedForOneHour = true;
            Assert.False(settings.IsActive);
            // The pause ends one hour after the clock's current time.
            Assert.Equal(clock.Now.AddHours(1), settings.PausedUntil);
            page.IsPausedForOneHour = false;
            Assert.True(settings.IsActive);

            page.IsPausedForOneHour = true;
            // After 61 minutes the pause has run out without being cleared.
            clock.Now = clock.Now.AddMinutes(61);
            Assert.True(settings.IsActive);
        }

        [Fact]
        public void DeactivationLastsUntilReactivatedNotUntilUnpaused()
        {
            var repository = Repository();
            var settings = repository.GetSettings();
            var page = Page(repository);

            page.IsPausedUntilRestart = true;
            // Clearing the one-hour pause does not undo a deactivation.
            page.IsPausedForOneHour = false;
            Assert.False(settings.IsActive);
            Assert.True(page.IsPausedUntilRestart);

            page.IsPausedUntilRestart = false;
            Assert.True(settings.IsActive);
        }
    }
}
