/*
 * Mutable holder for the application Version and an operating-system version kept as free text.
 */
using System;

namespace Domain.Common
{
    public sealed class VersionInformation
    {
        public Version AppVersion
        {
            get;
            set;
        }

        public string OSVersion
        {
            get;
            set;
        }
    }
}
