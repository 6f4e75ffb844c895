/*
 * Shows fixed help text with an OK button, in a window that is hidden rather than closed so the
 * same instance can be shown again.
 */
using System.Drawing;
using System.Windows.Forms;
using Localization.Views;
using Presentation.Contracts.Interfaces;

namespace App.Views
{
    /// <summary>
    /// Explains the copy shortcut.
    /// </summary>
    public sealed class HelpWindow : Form, IDisplayOnboarding
    {
        public HelpWindow()
        {
            Text = Texts.help_title;
            ClientSize = new Size(480, 200);
            StartPosition = FormStartPosition.CenterScreen;
            var close = new Button { Text = Texts.button_ok, Dock = DockStyle.Bottom };
            close.Click += (sender, e) => Hide();
            Controls.Add(new Label { Text = Texts.help_text, Dock = DockStyle.Fill, Padding = new Padding(12) });
            Controls.Add(close);
        }

        public void Display()
        {
            Show();
            // Activate brings the window to the front when it was already open behind others.
            Activate();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Only a close by the user becomes hiding; other close reasons, such as program exit,
            // still close the form.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
        }
    }
}
