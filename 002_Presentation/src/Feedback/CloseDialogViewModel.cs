/*
 * Backs a confirmation dialog in which either command stores its DialogResult and then asks the
 * attached ICloseable to close the view. The "do not show again" choice writes straight through to
 * the Property<bool> passed in, so the caller sees it without copying it back.
 */
using System;
using Library;
using Library.Presentation;
using Presentation.Contracts.Data;
using Presentation.Contracts.Interfaces;

namespace Presentation.Feedback
{
    public class CloseDialogViewModel : ViewModelBase
    {
        private readonly Property<bool> exitWithoutPrompt;

        public CloseDialogViewModel(Property<bool> exitWithoutPrompt)
        {
            this.exitWithoutPrompt = exitWithoutPrompt ?? throw new ArgumentNullException(nameof(exitWithoutPrompt));
            PositiveCommand = new SimpleCommand(OnPositive);
            NegativeCommand = new SimpleCommand(OnNegative);
        }

        /// <summary>
        /// Keeps its default value until one of the commands runs, so closing the view by any other
        /// means leaves it unchanged.
        /// </summary>
        public DialogResult Result { get; private set; }

        public SimpleCommand PositiveCommand { get; }

        public SimpleCommand NegativeCommand { get; }

        public ICloseable Closeable { get; set; }

        public bool DoNotShowAgain
        {
            get => exitWithoutPrompt.Value;
            set => exitWithoutPrompt.Value = value;
        }

        private void SetResult(DialogResult result)
        {
            Result = result;
            // Closeable is optional; when it is null, the result is still recorded but nothing
            // closes.
            Closeable?.Close();
        }

        private void OnNegative()
        {
            SetResult(DialogResult.Cancel);
        }

        private void OnPositive()
        {
            SetResult(DialogResult.Ok);
        }
    }
}
