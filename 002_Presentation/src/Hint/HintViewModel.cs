/*
 * View model for the copy popup hint, adding the popup's settings panel and a Translate command to
 * the hint texts of the base class. The base class receives the Settings read from the repository.
 * Translate forwards the pending translation request as a direct request, sets IsOpen to false,
 * and publishes an opened statistic naming the source process.
 */
using Domain.Configuration;
using Domain.Messages;
using Domain.Statistics;
using OpenedStatistic = Domain.Statistics.OpenedStatistic;
using Library.Events;
using Library.Presentation;
using Presentation.Contracts.Interfaces;
using Repository.Contracts.Interfaces;
using Service.Contracts.Interfaces;

namespace Presentation.Hint
{
    public class HintViewModel : HintViewModelBase, ITranslationRequestView
    {
        private readonly IEventPublisher events;
        private readonly ITranslationRequestHandler translationRequestHandler;
        private bool isOpen;

        public HintViewModel(
            ISettingsRepository settingsRepository,
            IHotkeyDetector hotkeyDetector,
            IEventPublisher events,
            HintSettingsViewModel hintSettingsViewModel,
            ITranslationRequestHandler translationRequestHandler,
            ITranslationRequest translationRequest)
            : base(settingsRepository.GetSettings(), hotkeyDetector)
        {
            this.events = events;
            this.translationRequestHandler = translationRequestHandler;
            CopyPopupSettingsViewModel = hintSettingsViewModel;
            TranslationRequest = translationRequest;

            Translate = new SimpleCommand(TranslateExecute);
        }

        public HintSettingsViewModel CopyPopupSettingsViewModel { get; }

        /// <summary>
        /// Raises PropertyChanged on change, so views bound to it see the popup close when
        /// TranslateExecute sets it to false.
        /// </summary>
        public bool IsOpen
        {
            get => isOpen;
            set => SetAndRaisePropertyChanged(ref isOpen, value);
        }

        public SimpleCommand Translate { get; }

        public ITranslationRequest TranslationRequest { get; }

        private void TranslateExecute()
        {
            // With no TranslationRequest the handler receives null; the request is handed off
            // before the popup closes.
            translationRequestHandler.HandleRequest(TranslationRequest?.ToDirectRequest());
            IsOpen = false;
            // Process ends up null when the request or its ProcessInfo is missing.
            events.Publish(new OpenedStatistic { Mode = Domain.Common.OpenMode.CopyPopup, Process = TranslationRequest?.ProcessInfo?.DisplayName });
        }
    }
}
