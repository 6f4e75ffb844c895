/*
 * Mutable holder that groups the interface culture, the app and OS version data, and the screen
 * and window sizes.
 */
using System.Globalization;

namespace Domain.Common
{
    public sealed class ClientInformation
    {
        public CultureInfo InterfaceLanguage
        {
            get;
            set;
        }

        public VersionInformation VersionInformation
        {
            get;
            set;
        }

        public ResolutionInformation ResolutionInformation
        {
            get;
            set;
        }
    }
}
