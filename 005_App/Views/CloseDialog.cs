/*
 * Builds the confirmation dialog shown before the program ends, and a factory that makes a new
 * dialog and view model per request, all sharing one exit-without-prompt flag. The check box is
 * bound two ways to DoNotShowAgain, the buttons run the positive and negative commands, and the
 * view model receives the form as its Closeable. Result is always read from the view model,
 * whether or not the form was shown.
 */
using System.Drawing;
using System.Windows.Forms;
using Library;
using Localization.Views;
using Presentation.Contracts.Interfaces;
using Presentation.Feedback;

namespace App.Views
{
    /// <summary>
    /// Asks before the program ends. While "Don't show again" is set it answers OK unseen.
    /// </summary>
    public sealed class CloseDialog : Form, IResultDialog, ICloseable
    {
        private readonly CloseDialogViewModel viewModel;

        public CloseDialog(CloseDialogViewModel viewModel)
        {
            this.viewModel = viewModel;
            viewModel.Closeable = this;
            Text = Texts.close_title;
            ClientSize = new Size(360, 130);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;

            var layout = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, Padding = new Padding(12) };
            layout.Controls.Add(new Label { Text = Texts.close_text, AutoSize = true });
            var doNotShowAgain = new CheckBox { Text = Texts.close_do_not_show_again, AutoSize = true };
            Bind.TwoWay(doNotShowAgain, viewModel, nameof(CloseDialogViewModel.DoNotShowAgain));
            layout.Controls.Add(doNotShowAgain);
            var buttons = new FlowLayoutPanel { AutoSize = true };
            buttons.Controls.Add(Bind.Command(new Button { Text = Texts.button_ok }, viewModel.PositiveCommand));
            buttons.Controls.Add(Bind.Command(new Button { Text = Texts.button_cancel }, viewModel.NegativeCommand));
            layout.Controls.Add(buttons);
            Controls.Add(layout);
        }

        public Presentation.Contracts.Data.DialogResult Result => viewModel.Result;

        public void Display()
        {
            // With the flag set, running PositiveCommand takes the place of pressing OK and
            // ShowDialog is never reached, so the dialog stays unseen.
            if (viewModel.DoNotShowAgain)
            {
                viewModel.PositiveCommand.Execute(null);
                return;
            }

            ShowDialog();
        }
    }

    /// <summary>
    /// Makes close dialogs over one "exit without prompt" flag.
    /// </summary>
    public sealed class CloseDialogFactory : IResultDialogFactory
    {
        private readonly Property<bool> exitWithoutPrompt;

        public CloseDialogFactory(Property<bool> exitWithoutPrompt)
        {
            this.exitWithoutPrompt = exitWithoutPrompt;
        }

        /// <summary>
        /// Each call builds a new form, but all of them read and write the same flag object.
        /// </summary>
        public IResultDialog Create() => new CloseDialog(new CloseDialogViewModel(exitWithoutPrompt));
    }
}
