/*
 * Error details for a failed document: its kind, raw message and localized message. None is a
 * shared empty instance used as the default.
 */
namespace Domain.DocumentTranslation
{
    public sealed class DocumentError {
        public DocumentError() { }
        public static DocumentError None { get; } = new DocumentError();

        public DocumentErrorKind Kind { get; set; }
        public string Message { get; set; }
        public string LocalizedMessage { get; set; }
    }
}
