/*
 * Signals a failed document translation; the view model shows its message.
 */
using System;

namespace Service.Contracts.Exceptions
{
    public class DocumentTranslationException : Exception
    {
        public DocumentTranslationException(string message, Exception inner = null)
            : base(message, inner)
        {
        }
    }
}
