/*
 * Holds a used count against a limit. Empty is the shared zero-and-zero instance, and IsEmpty is
 * true for any quota whose values are both zero.
 */
namespace Domain.DocumentTranslation
{
    public sealed class Quota {
        public Quota(long limit, long count) {
            Limit = limit;
            Count = count;
        }

        public long Count { get; }
        public long Limit { get; }
        public bool IsEmpty => Count == 0 && Limit == 0;
        public static Quota Empty { get; } = new Quota(limit: 0, count: 0);
    }
}
