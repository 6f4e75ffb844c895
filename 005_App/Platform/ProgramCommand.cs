using System;
using System.Diagnostics;
using System.Reflection;

namespace App.Platform
{
    /// <summary>
    /// The command that starts this program: under Mono the runtime with the program as argument.
    /// </summary>
    internal static class ProgramCommand
    {
        public static ProcessStartInfo Create()
        {
            var program = Assembly.GetEntryAssembly().Location;
            var runtime = Process.GetCurrentProcess().MainModule.FileName;
            return string.Equals(runtime, program, StringComparison.OrdinalIgnoreCase)
                ? new ProcessStartInfo(program)
                : new ProcessStartInfo(runtime, "\"" + program + "\"");
        }

        public static string CommandLine()
        {
            var startInfo = Create();
            return ("\"" + startInfo.FileName + "\" " + startInfo.Arguments).Trim();
        }
    }
}
