/*
 * Read-only status made of an active flag, an optional pause end time, and a flag for deactivation
 * until restart.
 */
using System;

namespace Domain.Configuration
{
    public interface ICopySettingsStatus
    {
        bool IsActive
        {
            get;
        }

        DateTimeOffset? PausedUntil
        {
            get;
        }

        bool DeactivatedUntilRestart
        {
            get;
        }
    }
}
