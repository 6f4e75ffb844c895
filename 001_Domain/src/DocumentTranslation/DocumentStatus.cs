/*
 * Describes a document's translation state, with an optional remaining time and error. The factory
 * methods build each state so callers need not set fields by hand.
 */
using System;

namespace Domain.DocumentTranslation
{
    public sealed class DocumentStatus : IEquatable<DocumentStatus> {
        public DocumentStatus() { }
        public DocumentStatus(Status status) => Status = status;

        public Status Status { get; set; }
        public TimeSpan Remaining { get; set; }
        /// <summary>
        /// Starts as the shared DocumentError.None rather than null.
        /// </summary>
        public DocumentError DocumentError { get; set; } = DocumentError.None;

        /// <summary>
        /// Equality looks only at Status, so two Translating states with different Remaining times
        /// compare equal.
        /// </summary>
        public bool Equals(DocumentStatus other) => Status.Equals(other?.Status);
        public override string ToString() => Status.ToString();
    }

    public static class DocumentStatuses
    {
        /// <summary>
        /// The localized message falls back to the raw message when none is given.
        /// </summary>
        public static DocumentStatus Failed(
            string errorMessage,
            DocumentErrorKind error = DocumentErrorKind.Unspecified,
            string localizedErrorMessage = null) =>
            new DocumentStatus(Status.Failed)
            {
                DocumentError = new DocumentError
                {
                    Kind = error,
                    Message = errorMessage,
                    LocalizedMessage = localizedErrorMessage ?? errorMessage,
                }
            };

        public static DocumentStatus Done() =>
            new DocumentStatus(Status.Done);

        public static DocumentStatus Waiting() =>
            new DocumentStatus(Status.Waiting);

        public static DocumentStatus Cancelled() =>
            new DocumentStatus(Status.Cancelled);

        public static DocumentStatus Removed() =>
            new DocumentStatus(Status.Removed);

        /// <summary>
        /// A missing remaining time becomes TimeSpan.Zero.
        /// </summary>
        public static DocumentStatus Translating(TimeSpan? remaining = null) =>
            new DocumentStatus(Status.Translating)
            {
                Remaining = remaining.GetValueOrDefault(),
            };
    }
}
