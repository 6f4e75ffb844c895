/*
 * Turns start at logon on or off by writing or deleting one value under the current user's Run
 * key. Whether that value exists is the whole state.
 */
using Microsoft.Win32;
using Repository.Contracts.Interfaces;

namespace App.Platform
{
    /// <summary>
    /// The value Translator in the current user's Run key holds the command that starts the program.
    /// </summary>
    public sealed class AutoRunRepository : IAutoRunRepository
    {
        private const string runKey = @"Software\Microsoft\Windows\CurrentVersion\Run";
        private const string valueName = "Translator";

        public bool IsAutorunEnabled()
        {
            using (var key = Registry.CurrentUser.OpenSubKey(runKey))
            {
                // A missing key counts as disabled, the same as a missing value.
                return key?.GetValue(valueName) != null;
            }
        }

        public void EnableAutoRun()
        {
            using (var key = Registry.CurrentUser.CreateSubKey(runKey))
            {
                // Overwrites any earlier value with the current command line, so enabling again
                // refreshes the stored path.
                key.SetValue(valueName, ProgramCommand.CommandLine());
            }
        }

        public void DisableAutoRun()
        {
            using (var key = Registry.CurrentUser.CreateSubKey(runKey))
            {
                // Passing false means no error is raised when the value is already absent.
                key.DeleteValue(valueName, false);
            }
        }
    }
}
