/*
 * Builds the settings page from two view models. Hint visibility and display time come from the
 * hint display view model; the other options, the shortcut and the two process lists come from the
 * settings view model. Check boxes and the key box use two-way bindings, the slider and the
 * custom-shortcut box are wired by hand, and both lists rebuild from their observable collections.
 * Visibility changes of the page go to OnIsVisibleChanged.
 */
using System.Drawing;
using System.Windows.Forms;
using Domain.Configuration;
using Localization.Views;
using Presentation.Pages.Settings;

namespace App.Views
{
    public sealed class SettingsPage : Page
    {
        public SettingsPage(SettingsViewModel viewModel, SettingsHintDisplayViewModel hintDisplay) : base(Texts.page_settings)
        {
            Bind.TwoWay(Add(new CheckBox { Text = Texts.settings_show_hint }), hintDisplay, nameof(hintDisplay.IsHintVisible));
            var hintTime = Add(new Label());
            // The slider works in milliseconds from 2000 to 10000, and the label shows the value
            // divided by 1000. HintDisplayTime must stay in that range, because TrackBar.Value
            // rejects values outside it.
            var slider = Add(new TrackBar { Minimum = 2000, Maximum = 10000, TickFrequency = 1000, SmallChange = 500, LargeChange = 1000, AutoSize = false, Width = 300 });
            Bind.OnChange(hintDisplay, nameof(hintDisplay.HintDisplayTime), () =>
            {
                hintTime.Text = string.Format(Texts.settings_hint_display_time, hintDisplay.HintDisplayTime / 1000);
                slider.Value = (int)hintDisplay.HintDisplayTime;
            });
            // Setting the property causes the slider to be assigned the same value, which raises
            // no further ValueChanged, so the round trip stops there.
            slider.ValueChanged += (sender, e) => hintDisplay.HintDisplayTime = slider.Value;
            Bind.TwoWay(Add(new CheckBox { Text = Texts.settings_quick_translation }), viewModel, nameof(viewModel.IsDirectTranslationActive));

            var shortcut = viewModel.ShortcutSettings;
            // IsCustomHotkeyActive is read once for the initial state; later model changes do not
            // reach this check box.
            var custom = Add(new CheckBox { Text = Texts.settings_custom_shortcut, Checked = shortcut.IsCustomHotkeyActive });
            var keys = Add(new FlowLayoutPanel());
            var control = new CheckBox { Text = Texts.key_ctrl, AutoSize = true };
            var shift = new CheckBox { Text = Texts.key_shift, AutoSize = true };
            var alt = new CheckBox { Text = Texts.key_alt, AutoSize = true };
            // MaxLength 1 limits the key to one character, which the binding writes to
            // ShortcutText.
            var key = new TextBox { MaxLength = 1, Width = 40 };
            keys.Controls.AddRange(new Control[] { control, shift, alt, key });
            Bind.TwoWay(control, shortcut, nameof(shortcut.IsControlActive));
            Bind.TwoWay(shift, shortcut, nameof(shortcut.IsShiftActive));
            Bind.TwoWay(alt, shortcut, nameof(shortcut.IsAltActive));
            Bind.TwoWay(key, shortcut, nameof(shortcut.ShortcutText));
            // The modifier boxes and key box are usable only while the custom shortcut box is
            // checked.
            keys.Enabled = custom.Checked;
            custom.CheckedChanged += (sender, e) =>
            {
                shortcut.IsCustomHotkeyActive = custom.Checked;
                keys.Enabled = custom.Checked;
            };

            Bind.TwoWay(Add(new CheckBox { Text = Texts.settings_pause_one_hour }), viewModel, nameof(viewModel.IsPausedForOneHour));
            Bind.TwoWay(Add(new CheckBox { Text = Texts.settings_deactivate_until_restart }), viewModel, nameof(viewModel.IsPausedUntilRestart));
            var status = Add(new Label());
            Bind.OnChange(viewModel, nameof(viewModel.SettingsStatus), () => status.Text = Status(viewModel.SettingsStatus));
            Bind.TwoWay(Add(new CheckBox { Text = Texts.settings_autorun }), viewModel, nameof(viewModel.IsAutorunEnabled));

            Add(new Label { Text = Texts.settings_exclusion_list });
            var blacklist = Add(new ListBox { AutoSize = false, Width = 400, Height = 90 });
            Bind.Items(blacklist, viewModel.Blacklist);
            // A selection that is not a ProcessInfo, or no selection, sets SelectedProcess to
            // null.
            blacklist.SelectedIndexChanged += (sender, e) => viewModel.SelectedProcess = blacklist.SelectedItem as ProcessInfo;
            // The remove command receives the selected item as its parameter, or null with nothing
            // selected.
            Bind.Command(Add(new Button { Text = Texts.settings_remove }), viewModel.RemoveSelectedProcessFromBlacklist, () => blacklist.SelectedItem);

            Add(new Label { Text = Texts.settings_running_programs });
            var running = Add(new ListBox { AutoSize = false, Width = 400, Height = 90 });
            Bind.Items(running, viewModel.CurrentProcesses);
            var runningButtons = Add(new FlowLayoutPanel());
            var add = Bind.Command(new Button { Text = Texts.settings_add, AutoSize = true }, viewModel.AddSelectedProcessToBlacklist, () => running.SelectedItem);
            // The add command's parameter is the running list's selection, so its enabled state is
            // rechecked whenever that selection changes.
            running.SelectedIndexChanged += (sender, e) => viewModel.AddSelectedProcessToBlacklist.RaiseCanExecuteChanged();
            runningButtons.Controls.Add(add);
            runningButtons.Controls.Add(Bind.Command(new Button { Text = Texts.settings_refresh, AutoSize = true }, viewModel.RefreshCurrentProcesses));

            var error = Add(new Label { Text = Texts.settings_save_error, ForeColor = Color.DarkRed });
            Bind.OnChange(viewModel, nameof(viewModel.IsSaveSettingsError), () => error.Visible = viewModel.IsSaveSettingsError);
            // Visible is passed as a boxed bool each time the page is shown or hidden, including
            // when the main window switches pages.
            VisibleChanged += (sender, e) => viewModel.OnIsVisibleChanged.Execute(Visible);
        }

        /// <summary>
        /// Deactivation takes precedence over a pause. A pause time is converted to local time and
        /// shown in short time format; otherwise the status reads active.
        /// </summary>
        private static string Status(ICopySettingsStatus status) =>
            status.DeactivatedUntilRestart ? Texts.status_deactivated
            : status.PausedUntil.HasValue ? string.Format(Texts.status_paused_until, status.PausedUntil.Value.ToLocalTime().ToString("t"))
            : Texts.status_active;
    }
}
