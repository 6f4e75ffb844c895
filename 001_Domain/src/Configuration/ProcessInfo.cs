/*
 * Describes a process by name, display name, executable path and derived flags, for use in
 * comparisons and sets such as a blacklist. The id constructor reads the live process and its main
 * module, and falls back to empty strings when the process cannot be read. Every constructor goes
 * through one of two SetInitialData overloads, which turn nulls into empty strings and compute the
 * derived flags. Equality and hashing use only ProcessName and DisplayName, so entries with the
 * same names but different paths count as the same process.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;

namespace Domain.Configuration
{
    public class ProcessInfo : IEquatable<ProcessInfo>
    {
        private const int hashingPrime = 23;
        private const string svcHostProcessExeName = "svchost.exe";

        public ProcessInfo(int processId)
        {
            // Negative ids skip the lookup and produce an all-empty instance, as does any
            // exception thrown by the lookup.
            if (processId >= 0)
            {
                try
                {
                    using (var process = Process.GetProcessById(processId))
                    {
                        var processName = process.ProcessName;

                        string compiledFileName = null;
                        string compiledDescription = null;

                        try
                        {
                            // Reading the main module can throw Win32Exception for processes that
                            // cannot be inspected. Then the path and description stay null and
                            // IsAdmin is set; SetInitialData does not reset IsAdmin.
                            var mainModule = process.MainModule;
                            if (mainModule != null)
                            {
                                compiledFileName = mainModule.FileName;
                                compiledDescription = mainModule.FileVersionInfo?.FileDescription;
                            }
                        }
                        catch (Win32Exception)
                        {
                            // No access to Main Module
                            IsAdmin = true;
                        }

                        // The early return keeps the all-empty fallback below from overwriting
                        // data that was read.
                        SetInitialData(processName, compiledFileName, compiledDescription);

                        return;
                    }
                }
                catch
                {
                    // Eat all Exceptions
                }
            }

            SetInitialData(String.Empty, String.Empty, String.Empty, String.Empty);
        }

        public ProcessInfo(string processName, string fileName, string displayName)
        {
            SetInitialData(processName, fileName, displayName);
        }

        public ProcessInfo(string processName, string exeName, string fileName, string displayName)
        {
            SetInitialData(processName, exeName, fileName, displayName);
        }

        public string DisplayName { get; private set; }

        public string ExeName { get; private set; }

        public string FileName { get; private set; }

        public bool IsCurrentProcess { get; private set; }

        public bool IsSvcHostedProcess { get; private set; }

        public string ProcessName { get; private set; }

        public byte[] Icon { get; set; }

        public bool IsAdmin { get; private set; }

        /// <summary>
        /// Uses ordinal string comparison. A null other gives false, because these names are never
        /// null after SetInitialData.
        /// </summary>
        public bool Equals(ProcessInfo other)
        {
            return ProcessName == other?.ProcessName
                && DisplayName == other?.DisplayName;
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as ProcessInfo);
        }

        public override int GetHashCode()
        {
            int hashCode = String.Empty.GetHashCode();

            hashCode = ProcessName != null ? (hashCode * hashingPrime) + ProcessName.GetHashCode() : hashCode;
            hashCode = DisplayName != null ? (hashCode * hashingPrime) + DisplayName.GetHashCode() : hashCode;

            return hashCode;
        }

        private void SetInitialData(string processName, string fileName, string displayName)
        {
            ProcessName = processName ?? String.Empty;
            // An empty or null display name falls back to the process name, so ("notepad", path,
            // null) gives DisplayName "notepad".
            DisplayName = !String.IsNullOrEmpty(displayName) ? displayName : ProcessName;
            FileName = fileName ?? String.Empty;
            // ExeName is the lower-cased file part of the path. An empty path gives an empty
            // ExeName, which makes IsCurrentProcess false.
            ExeName = FileName != null ? Path.GetFileName(FileName).ToLower() : String.Empty;
            IsSvcHostedProcess = FileName?.ToLower().Contains(svcHostProcessExeName) ?? false;

            // True only when both names are non-empty and the file at FileName exists on disk.
            IsCurrentProcess = !String.IsNullOrEmpty(ProcessName) && !String.IsNullOrEmpty(ExeName) && Library.File.Path.IsExistingFile(FileName);
        }

        private void SetInitialData(string processName, string exeName, string fileName, string displayName)
        {
            ProcessName = processName ?? String.Empty;
            DisplayName = !String.IsNullOrEmpty(displayName) ? displayName : ProcessName;
            FileName = fileName ?? String.Empty;
            ExeName = exeName ?? String.Empty;
            IsSvcHostedProcess = FileName?.ToLower().Contains(svcHostProcessExeName) ?? false;

            IsCurrentProcess = !String.IsNullOrEmpty(ProcessName) && !String.IsNullOrEmpty(ExeName) && Library.File.Path.IsExistingFile(FileName);
        }

        /// <summary>
        /// object.Equals handles null on either side before calling the virtual Equals, so
        /// comparing with null does not throw.
        /// </summary>
        public static bool operator ==(ProcessInfo obj1, ProcessInfo obj2)
        {
            return Equals(obj1, obj2);
        }

        public static bool operator !=(ProcessInfo obj1, ProcessInfo obj2)
        {
            return !(obj1 == obj2);
        }
    }
}
