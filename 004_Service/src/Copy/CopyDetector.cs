/*
 * Listens for the copy shortcut and decides, press by press, whether it opens a hint or completes
 * a double press that asks for the translator. Its only state is one remembered first press and
 * its time. A second press from the same process within half a second consumes that press and
 * sends a direct request; any other press replaces it. Presses are dropped before any of this
 * while the settings are inactive or the process is excluded, so such presses never count as a
 * first press.
 */
using System;
using Domain.Configuration;
using Library.Scheduling;
using Presentation.Contracts.Interfaces;

namespace Service.Copy
{
    /// <summary>
    /// Turns the shortcut into translation requests: a first press opens the hint, a second one
    /// soon after in the same program opens the translator. Nothing is handed on while the
    /// settings are paused or deactivated, or for an excluded program.
    /// </summary>
    public sealed class CopyDetector
    {
        /// <summary>
        /// Inclusive upper bound on the gap between the two presses of a double press.
        /// </summary>
        private static readonly TimeSpan doublePressInterval = TimeSpan.FromMilliseconds(500);
        private readonly Domain.Configuration.Settings settings;
        private readonly ITranslationRequestHandler translationRequestHandler;
        private readonly ITimeProvider timeProvider;
        private TranslationRequest firstPress;
        private DateTimeOffset firstPressTime;

        public CopyDetector(HotkeyDetector hotkeyDetector, Domain.Configuration.Settings settings, ITranslationRequestHandler translationRequestHandler, ITimeProvider timeProvider)
        {
            this.settings = settings ?? throw new ArgumentNullException(nameof(settings));
            this.translationRequestHandler = translationRequestHandler ?? throw new ArgumentNullException(nameof(translationRequestHandler));
            this.timeProvider = timeProvider ?? throw new ArgumentNullException(nameof(timeProvider));
            // The lambda captures this instance, so the subscription keeps the detector alive as
            // long as hotkeyDetector is, even with no other reference to it.
            hotkeyDetector.HotkeyPressed += (sender, press) => HotkeyPressed(press);
        }

        private void HotkeyPressed(KeyPress press)
        {
            var processInfo = new ProcessInfo(press.ProcessId);
            if (!settings.IsActive || settings.IsProcessBlacklisted(processInfo))
            {
                return;
            }

            var now = timeProvider.Now;
            // Example: a first press at 10.0 s and a second at 10.4 s in the same process pair up;
            // a second press at 10.6 s, or from another process, becomes a new first press
            // instead.
            if (firstPress != null && firstPress.SourceProcessId == press.ProcessId && now - firstPressTime <= doublePressInterval)
            {
                // A preliminary request still held by the handler wins over the remembered press;
                // either way the remembered press is cleared, so a third press starts over.
                var request = translationRequestHandler.HasPreliminaryRequest ? translationRequestHandler.PreliminaryRequest : firstPress;
                firstPress = null;
                // With direct translation off, the double press is still consumed but nothing is
                // sent.
                if (settings.IsDirectTranslationActive)
                {
                    translationRequestHandler.HandleRequest(request.ToDirectRequest());
                }

                return;
            }

            firstPress = new TranslationRequest(press.SelectedText, press.ProcessId, processInfo, true);
            firstPressTime = now;
            // The first press is remembered even when the hint is hidden, so a double press still
            // works without it.
            if (settings.IsHintVisible)
            {
                translationRequestHandler.HandleRequest(firstPress);
            }
        }
    }
}
