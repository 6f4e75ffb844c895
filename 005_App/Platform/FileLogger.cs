using System;
using System.IO;
using Service.Contracts.Interfaces;

namespace App.Platform
{
    /// <summary>
    /// Appends each entry to a log file.
    /// </summary>
    public sealed class FileLogger : ILogger
    {
        private readonly string path;

        public FileLogger(string path)
        {
            this.path = path;
        }

        public void Fatal(Exception exception, string message = null) => Write("FATAL", message, exception);

        public void Error(string message, Exception exception) => Write("ERROR", message, exception);

        private void Write(string level, string message, Exception exception)
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.AppendAllText(path, $"{DateTimeOffset.Now:O} {level} {message} {exception}{Environment.NewLine}");
            }
            catch (IOException)
            {
                // A log that cannot be written must not end the program.
            }
        }
    }
}
