/*
 * Receives translation requests. A preliminary request can be held and read back, and
 * TranslationHandled reports a request once it has been handled.
 */
using System;
using Service.Contracts.Data;
using Service.Contracts.Interfaces;

namespace Presentation.Contracts.Interfaces
{
    public interface ITranslationRequestHandler
    {
        event EventHandler<TranslationRequestHandledEventArgs> TranslationHandled;

        bool HasPreliminaryRequest { get; }

        ITranslationRequest PreliminaryRequest { get; }

        void HandleRequest(ITranslationRequest translationRequest);
    }
}
