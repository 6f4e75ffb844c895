/*
 * Checks how a document picks its download path. The source file name gets the upper-cased target
 * language appended, and when that name is taken a bracketed counter is added until a free name
 * turns up. Sources without an extension are refused with ArgumentException.
 */
using System;
using System.IO;
using Domain.DocumentTranslation;
using Xunit;

namespace Tests
{
    public class DocumentTests : IDisposable
    {
        private readonly string folder = Directory.CreateTempSubdirectory().FullName;

        public void Dispose() => Directory.Delete(folder, true);

        [Fact]
        public void DownloadFileNameCountsUpPastExistingFiles()
        {
            var document = new Document(Path.Combine("/in", "report.txt"), folder, "de", DateTimeOffset.Now);

            document.DetermineDownloadFileName();
            Assert.Equal(Path.Combine(folder, "report DE.txt"), document.DownloadFilePath);

            // With "report DE.txt" and "report DE (1).txt" both present, the next call settles on
            // "(2)".
            File.WriteAllText(Path.Combine(folder, "report DE.txt"), "");
            File.WriteAllText(Path.Combine(folder, "report DE (1).txt"), "");
            document.DetermineDownloadFileName();
            Assert.Equal(Path.Combine(folder, "report DE (2).txt"), document.DownloadFilePath);
        }

        [Fact]
        public void FileWithoutExtensionIsRejected()
        {
            var document = new Document(Path.Combine("/in", "report"), folder, "de", DateTimeOffset.Now);

            Assert.Throws<ArgumentException>(() => document.DetermineDownloadFileName());
        }
    }
}
