/*
 * Models one file queued for document translation and tracks its state as bindable properties. The
 * constructor fixes the source path, target folder, target language and timestamp. Status,
 * DownloadFile and ErrorDetails change only through Cancel, Retry, SetDone and SetStatus, and each
 * change raises a change notice. DetermineDownloadFileName picks a free output path in the target
 * folder. IdComparer lets collections treat documents with the same Id as one.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Domain.Common;

namespace Domain.DocumentTranslation
{
    public class Document : ModelBase
    {
        private DocumentStatus status = DocumentStatuses.Waiting();
        private string downloadFile;
        private string errorDetails;
        /// <summary>
        /// Matches a parenthesized number at the very end of a name, such as the "(1)" added by
        /// GetModifiedFileName.
        /// </summary>
        private static readonly Regex fileNumberPattern = new Regex(@"\((\d+)\)$", RegexOptions.Compiled);

        public Document(
            string fileName,
            string downloadFolder,
            string targetLanguage,
            DateTimeOffset time)
        {
            TargetFolder = downloadFolder ?? throw new ArgumentNullException(nameof(downloadFolder));
            FileName = fileName ?? throw new ArgumentNullException(nameof(fileName));
            TargetLanguage = targetLanguage ?? throw new ArgumentNullException(nameof(targetLanguage));
            Time = time;
            Month = new Month(Time);

            SourceFolder = Path.GetDirectoryName(fileName);
            DisplayName = Path.GetFileName(fileName);
            Extension = GetExtension(DisplayName);
        }

        public string FileName { get; }
        public string Extension { get; }
        public string DownloadFilePath { get; private set; }
        public string SourceFolder { get; }
        public string TargetFolder { get; }
        public string TargetLanguage { get; }
        public DateTimeOffset Time { get; }
        public Month Month { get; }
        public string DisplayName { get; }

        [Bindable(BindableSupport.No)]
        public string Id { get; set; }
        [Bindable(BindableSupport.No)]
        public string Key { get; set; }

        public DocumentStatus Status {
            get => status;
            private set => SetAndRaisePropertyChanged(ref status, value);
        }

        public string DownloadFile {
            get => downloadFile;
            private set => SetAndRaisePropertyChanged(ref downloadFile, value);
        }

        public string ErrorDetails  {
            get => errorDetails;
            private set => SetAndRaisePropertyChanged(ref errorDetails, value);
        }

        /// <summary>
        /// Returns the lower-cased extension without the dot, so "Report.DOCX" gives "docx". Null,
        /// empty or extensionless paths give an empty string.
        /// </summary>
        public static string GetExtension(string path)
        {
            return (!String.IsNullOrEmpty(path)) ? 
                Path.GetExtension(path).TrimStart('.').ToLowerInvariant() : 
                string.Empty;
        }

        /// <summary>
        /// Builds "&lt;stem&gt; &lt;LANG&gt;&lt;ext&gt;" in TargetFolder and counts up until no
        /// file exists at that path. For example, report.docx translated to "de" gives "report
        /// DE.docx"; if that is taken, "report DE (1).docx", then "report DE (2).docx". Throws
        /// ArgumentException with a localized message when the name is not a valid file name or the
        /// source has no extension.
        /// </summary>
        public void DetermineDownloadFileName()
        {
            var ending = Path.GetExtension(FileName);

            var fileNameWithoutEnding = Path.GetFileNameWithoutExtension(FileName) + " " + TargetLanguage.ToUpper();

            if (!Library.File.Path.IsValidFileName(fileNameWithoutEnding) ||
                string.IsNullOrWhiteSpace(ending))
            {
                throw new ArgumentException(Localization.Views.Texts_Preview.error_filename_not_valid);
            }

            var modifiedFileNameWithoutEnding = fileNameWithoutEnding;
            var currentTargetFile = CombineFilePath(modifiedFileNameWithoutEnding, ending);

            int count = 1;
            while (File.Exists(currentTargetFile))
            {
                modifiedFileNameWithoutEnding = GetModifiedFileName(modifiedFileNameWithoutEnding, count++);
                currentTargetFile = CombineFilePath(modifiedFileNameWithoutEnding, ending);
            }

            DownloadFilePath = currentTargetFile;
        }

        public void Cancel()
        {
            Status = DocumentStatuses.Cancelled();
        }

        private string CombineFilePath(string fileNameWithoutEnding, string targetFileEnding)
        {
            return Path.Combine(TargetFolder, fileNameWithoutEnding) + targetFileEnding;
        }

        /// <summary>
        /// Only the first call appends a suffix. Later calls replace the trailing number, so
        /// suffixes never pile up as "(1) (2)".
        /// </summary>
        private string GetModifiedFileName(string previousFileName, int count)
        {
            if (count == 1)
            {
                return previousFileName + $" ({count})";
            }

            return fileNumberPattern.Replace(previousFileName, (m) =>
            {
                return "(" + count.ToString() + ")";
            });
        }
        /// <summary>
        /// Checks only that the source file still exists on disk.
        /// </summary>
        public bool IsValidFileName()
        {
            return Library.File.Path.IsExistingFile(FileName);
        }

        /// <summary>
        /// Resets the document for a new attempt: Id, result file and error are cleared and the
        /// status goes back to Waiting, while Key is kept.
        /// </summary>
        public void Retry()
        {
            Id = null;
            DownloadFile = null;
            ErrorDetails = null;
            Status = DocumentStatuses.Waiting();
        }

        public void SetDone(string filename)
        {
            DownloadFile = filename;
            Status = DocumentStatuses.Done();
        }

        /// <summary>
        /// Only a Failed status copies its localized error text. Other statuses leave ErrorDetails
        /// as it was, so only Retry clears it.
        /// </summary>
        public void SetStatus(DocumentStatus status)
        {
            Status = status;
            switch (status.Status)
            {
                case Domain.DocumentTranslation.Status.Failed:
                    ErrorDetails = status.DocumentError.LocalizedMessage;
                    break;
            }
        }

        /// <summary>
        /// Compares by Id using ordinal comparison. Documents with a null Id are equal to each
        /// other and hash to 0.
        /// </summary>
        public sealed class IdComparer : IEqualityComparer<Document>
        {
            public bool Equals(Document x, Document y) =>
                string.Equals(x?.Id, y?.Id, StringComparison.Ordinal);

            public int GetHashCode(Document obj) => obj?.Id?.GetHashCode() ?? 0;
        }
    }
}
