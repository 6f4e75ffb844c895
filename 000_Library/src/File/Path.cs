using System;
using System.IO;

namespace Library.File
{
    public static class Path
    {
        /// <summary>
        /// The folder of the running program, not the working folder.
        /// </summary>
        public static string ExecutableDirectory => AppDomain.CurrentDomain.BaseDirectory;

        public static bool IsExistingFile(string path) => !string.IsNullOrEmpty(path) && System.IO.File.Exists(path);

        /// <summary>
        /// A name without a folder: not blank and free of the characters no file name may hold.
        /// </summary>
        public static bool IsValidFileName(string fileName) =>
            !string.IsNullOrWhiteSpace(fileName)
            && fileName.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) < 0
            && fileName.IndexOfAny(new[] { '/', '\\', ':', '*', '?', '"', '<', '>', '|' }) < 0;
    }
}
