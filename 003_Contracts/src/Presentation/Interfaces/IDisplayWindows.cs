/*
 * Opens and closes the hint for a translation request and the main window; CurrentHint exposes the
 * hint view held now.
 */
using Service.Contracts.Interfaces;

namespace Presentation.Contracts.Interfaces
{
    public interface IDisplayWindows
    {
        ITranslationRequestView CurrentHint { get; }

        void DisplayHint(ITranslationRequest translationRequest);

        void CloseHint();

        void DisplayMainWindow(bool focus);

        void CloseMainWindow();
    }
}
