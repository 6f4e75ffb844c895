/*
 * Groups the document quota and the character quota for one time interval.
 */
using System;

namespace Domain.DocumentTranslation
{
    public sealed class Quotas {
        public Quotas(
            TimeInterval interval,
            Quota documentQuota = null,
            Quota characterQuota = null) {
            // The interval is required. A missing quota becomes Quota.Empty, so neither quota
            // property is null.
            Interval = interval ?? throw new ArgumentNullException(nameof(interval));
            DocumentQuota = documentQuota ?? Quota.Empty;
            CharacterQuota = characterQuota ?? Quota.Empty;
        }

        public Quota DocumentQuota { get; }
        public Quota CharacterQuota { get; }
        public TimeInterval Interval { get; }
    }
}
