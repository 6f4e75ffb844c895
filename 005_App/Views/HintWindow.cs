/*
 * Builds the hint that appears near the mouse pointer: text bound to HintText, a translate button,
 * and four links to the copy popup settings commands. The window sizes itself to its content,
 * stays on top and has no taskbar entry.
 */
using System.Drawing;
using System.Windows.Forms;
using Localization.Views;
using Presentation.Hint;

namespace App.Views
{
    /// <summary>
    /// The small hint shown near the pointer after a copy.
    /// </summary>
    public sealed class HintWindow : Form
    {
        public HintWindow(HintViewModel viewModel)
        {
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Text = Texts.app_name;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.Manual;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            var layout = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Padding = new Padding(8) };
            // A zero height in MaximumSize caps only the width, so long hints wrap at 320 pixels.
            var text = new Label { AutoSize = true, MaximumSize = new Size(320, 0) };
            Bind.OnChange(viewModel, nameof(HintViewModel.HintText), () => text.Text = viewModel.HintText);
            layout.Controls.Add(text);
            layout.Controls.Add(Bind.Command(new Button { Text = Texts.hint_translate, AutoSize = true }, viewModel.Translate));

            var settings = viewModel.CopyPopupSettingsViewModel;
            layout.Controls.Add(Link(Texts.hint_pause_one_hour, settings.PauseOneHour));
            layout.Controls.Add(Link(Texts.hint_deactivate_until_restart, settings.DeactivateUntilRestart));
            layout.Controls.Add(Link(string.Format(Texts.hint_exclude_program, settings.ProcessDisplayName), settings.AddProcessToBlacklist));
            layout.Controls.Add(Link(Texts.hint_open_exclusion_list, settings.ShowBlacklist));
            Controls.Add(layout);

            var screen = Screen.FromPoint(Cursor.Position).WorkingArea;
            // Placed 12 pixels right of and below the pointer, but held at least 340 and 200
            // pixels from the working area's right and bottom edges. With the pointer at x 1900
            // and the edge at 1920, x becomes 1580.
            Location = new Point(System.Math.Min(Cursor.Position.X + 12, screen.Right - 340), System.Math.Min(Cursor.Position.Y + 12, screen.Bottom - 200));
        }

        /// <summary>
        /// Shown without activation, the hint does not take focus from the active window.
        /// </summary>
        protected override bool ShowWithoutActivation => true;

        private static LinkLabel Link(string text, System.Windows.Input.ICommand command) =>
            Bind.Command(new LinkLabel { Text = text, AutoSize = true }, command);
    }
}
