/*
 * Immutable span between two instants, with value equality on both ends.
 */
using System;

namespace Domain.DocumentTranslation
{
    public sealed class TimeInterval : IEquatable<TimeInterval> {
        public static TimeInterval Empty { get; } = new TimeInterval(
            begin: DateTimeOffset.MinValue,
            end: DateTimeOffset.MinValue);

        public TimeInterval(
            DateTimeOffset begin,
            DateTimeOffset end) {
            // Begin may equal End, as it does in Empty, but must not be later. A reversed pair
            // throws, naming end.
            if (begin > end) {
                throw new ArgumentOutOfRangeException(nameof(end));
            }

            Begin = begin;
            End = end;
        }

        public DateTimeOffset Begin { get; }
        public DateTimeOffset End { get; }

        public override bool Equals(object obj) =>
            obj is TimeInterval other && Equals(other);

        /// <summary>
        /// DateTimeOffset equality compares the UTC instant, so the same moment written with
        /// different offsets counts as equal. The XOR hash is consistent with that.
        /// </summary>
        public bool Equals(TimeInterval other) =>
            other != null &&
            Begin == other.Begin &&
            End == other.End;

        public override int GetHashCode() =>
            Begin.GetHashCode() ^ End.GetHashCode();
    }
}
