/*
 * Event data for TranslationHandled, carrying the request that was handled so that handlers can
 * read its text or source process.
 */
using System;
using Service.Contracts.Interfaces;

namespace Service.Contracts.Data
{
    public sealed class TranslationRequestHandledEventArgs : EventArgs
    {
        public TranslationRequestHandledEventArgs(ITranslationRequest translationRequest)
        {
            TranslationRequest = translationRequest;
        }

        public ITranslationRequest TranslationRequest { get; }
    }
}
