/*
 * Builds a small fixed dialog asking for feedback, with buttons for the view model's ShowFeedback
 * and Close commands. The view model is created here, with the window itself passed in as its
 * IDisplayFeedbackPrompt.
 */
using System.Drawing;
using System.Windows.Forms;
using Localization.Views;
using Presentation.Contracts.Interfaces;
using Presentation.Feedback;

namespace App.Views
{
    /// <summary>
    /// Asks for feedback; both buttons close it.
    /// </summary>
    public sealed class FeedbackPromptWindow : Form, IDisplayFeedbackPrompt
    {
        public FeedbackPromptWindow(IDisplayExternalSites externalSites)
        {
            var viewModel = new FeedbackPromptViewModel(externalSites, this);
            Text = Texts.feedback_title;
            ClientSize = new Size(360, 110);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            var layout = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, Padding = new Padding(12) };
            // A zero height in MaximumSize caps only the width, so the text wraps at 330 pixels
            // and grows downward.
            layout.Controls.Add(new Label { Text = Texts.feedback_text, AutoSize = true, MaximumSize = new Size(330, 0) });
            var buttons = new FlowLayoutPanel { AutoSize = true };
            buttons.Controls.Add(Bind.Command(new Button { Text = Texts.feedback_give, AutoSize = true }, viewModel.ShowFeedback));
            buttons.Controls.Add(Bind.Command(new Button { Text = Texts.feedback_close, AutoSize = true }, viewModel.Close));
            layout.Controls.Add(buttons);
            Controls.Add(layout);
        }
    }
}
