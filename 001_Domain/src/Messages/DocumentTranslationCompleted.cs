/*
 * Message carrying the document whose translation completed. A null document is rejected at
 * construction.
 */
using System;
using Domain.DocumentTranslation;

namespace Domain.Messages
{
    public sealed class DocumentTranslationCompleted : Message {
        public Document Document { get; }

        public DocumentTranslationCompleted(Document document)
        {
            Document = document ?? throw new ArgumentNullException(nameof(document));
        }
    }
}
