using System;
using System.Diagnostics;

namespace Library.Process
{
    public static class ProcessHelper
    {
        /// <summary>
        /// Opens the address in the user's browser. Where the platform is Unix the shell execute
        /// cannot open an address, so xdg-open is started with it.
        /// </summary>
        public static void OpenExternalWebsite(Uri address)
        {
            var startInfo = Environment.OSVersion.Platform == PlatformID.Unix
                ? new ProcessStartInfo("xdg-open", "\"" + address.AbsoluteUri + "\"") { UseShellExecute = false }
                : new ProcessStartInfo(address.AbsoluteUri) { UseShellExecute = true };

            System.Diagnostics.Process.Start(startInfo)?.Dispose();
        }
    }
}
