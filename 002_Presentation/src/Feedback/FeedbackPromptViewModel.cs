/*
 * Drives a feedback prompt with two commands. Close only dismisses the prompt, while ShowFeedback
 * first opens the external feedback site and then dismisses the prompt. Both constructor arguments
 * are required and rejected when null.
 */
using System;
using Library.Presentation;
using Presentation.Contracts.Interfaces;

namespace Presentation.Feedback
{
    public class FeedbackPromptViewModel : ViewModelBase
    {
        private readonly IDisplayExternalSites displayExternalSites;
        private readonly IDisplayFeedbackPrompt displayFeedbackPrompt;

        public FeedbackPromptViewModel(IDisplayExternalSites displayExternalSites, IDisplayFeedbackPrompt displayFeedbackPrompt)
        {
            this.displayExternalSites = displayExternalSites ?? throw new ArgumentNullException(nameof(displayExternalSites));
            this.displayFeedbackPrompt = displayFeedbackPrompt ?? throw new ArgumentNullException(nameof(displayFeedbackPrompt));
            Close = new SimpleCommand(CloseCommandExecute);
            ShowFeedback = new SimpleCommand(ShowFeedbackExecute);
        }

        public SimpleCommand Close { get; }

        public SimpleCommand ShowFeedback { get; }

        private void CloseCommandExecute()
        {
            displayFeedbackPrompt.Close();
        }

        private void ShowFeedbackExecute()
        {
            // The site is opened before the prompt closes, so an exception here leaves the prompt
            // open.
            displayExternalSites.ShowFeedbackSite();
            displayFeedbackPrompt.Close();
        }
    }
}
