/*
 * Runs the document translation page against a fake document server implemented by the test class.
 * Translating writes "[language] original text" to the target file, a refusal throws with its
 * message, and hang waits until the cancellation token fires. A request is made by publishing
 * TranslateFile on the shared event aggregator, and the page's newest document is read back at
 * index 0. completed collects every DocumentTranslationCompleted message, so tests can check that
 * only successes are announced. The settings point the download folder into the temp folder and
 * pick French as the target.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Domain.DocumentTranslation;
using Domain.Messages;
using Library.Events;
using Presentation.Pages;
using Service.DocumentTranslation;
using Service.Settings;
using Xunit;

namespace Tests
{
    public class DocumentTranslationTests : IDisposable, IDocumentServer
    {
        private readonly string folder = Directory.CreateTempSubdirectory().FullName;
        private readonly EventAggregator events = new EventAggregator();
        private readonly List<DocumentTranslationCompleted> completed = new List<DocumentTranslationCompleted>();
        private readonly DocumentTranslationViewModel page;
        private readonly string source;
        /// <summary>
        /// When not null, the fake server throws InvalidOperationException with this text.
        /// </summary>
        private string refusal;
        /// <summary>
        /// Makes the fake wait on an infinite delay that only the cancellation token can end.
        /// </summary>
        private bool hang;

        public DocumentTranslationTests()
        {
            var repository = new SettingsRepository(events, new Clock(), folder);
            repository.GetSettings().DownloadFolder = Directory.CreateDirectory(Path.Combine(folder, "downloads")).FullName;
            repository.GetSettings().PreferredTargetLanguage = "fr";
            events.Observe<DocumentTranslationCompleted>().Subscribe(completed.Add);
            page = new DocumentTranslationViewModel(events, repository, new DocumentTranslator(this), new Clock());
            source = Path.Combine(folder, "report.txt");
            File.WriteAllText(source, "Bonjour");
        }

        public void Dispose() => Directory.Delete(folder, true);

        public async Task TranslateAsync(string sourceFile, string targetLanguage, string targetFile, CancellationToken cancellation)
        {
            if (hang)
            {
                // Cancellation throws out of here, so nothing is written to the target file.
                await Task.Delay(Timeout.Infinite, cancellation);
            }

            if (refusal != null)
            {
                throw new InvalidOperationException(refusal);
            }

            // For example, "Bonjour" translated into "fr" becomes "[fr] Bonjour".
            File.WriteAllText(targetFile, $"[{targetLanguage}] {File.ReadAllText(sourceFile)}");
        }

        private Document Translate(string path)
        {
            events.Publish(new TranslateFile(path));
            // New documents go to the front of the list, so index 0 is the one just requested, as
            // the third call in TakenNamesAreCountedUp shows. Unless hang is set, the fake
            // completes without yielding.
            return page.Documents[0];
        }

        [Fact]
        public void GivenFileIsTranslatedIntoTheDownloadFolder()
        {
            var document = Translate(source);

            Assert.Equal(Status.Done, document.Status.Status);
            // The file name uses the upper-cased language, while the server receives "fr" exactly
            // as set.
            Assert.Equal(Path.Combine(folder, "downloads", "report FR.txt"), document.DownloadFile);
            Assert.Equal("[fr] Bonjour", File.ReadAllText(document.DownloadFile));
            Assert.Same(document, Assert.Single(completed).Document);
        }

        [Fact]
        public void TakenNamesAreCountedUp()
        {
            Translate(source);
            Translate(source);
            var third = Translate(source);

            // Each earlier run leaves its file in the download folder, so the third run lands on
            // "(2)".
            Assert.Equal(Path.Combine(folder, "downloads", "report FR (2).txt"), third.DownloadFile);
        }

        [Fact]
        public void MissingFileFails()
        {
            var document = Translate(Path.Combine(folder, "missing.txt"));

            Assert.Equal(Status.Failed, document.Status.Status);
            Assert.Equal(DocumentErrorKind.NonexistingDocument, document.Status.DocumentError.Kind);
            // A missing source fails with its own error kind, and a failure publishes no
            // completion message.
            Assert.Empty(completed);
        }

        [Fact]
        public void RefusalFailsWithTheServersMessageAndRetryTranslatesAgain()
        {
            refusal = "Document type not supported.";
            var document = Translate(source);
            Assert.Equal(Status.Failed, document.Status.Status);
            Assert.Equal("Document type not supported.", document.ErrorDetails);
            // A failed document has no file to open.
            Assert.False(page.Open.CanExecute(document));

            refusal = null;
            page.Retry.Execute(document);

            Assert.Equal(Status.Done, document.Status.Status);
            Assert.Null(document.ErrorDetails);
            // Only the successful retry was announced.
            Assert.Single(completed);
        }

        [Fact]
        public void CancelStopsTheTranslation()
        {
            hang = true;
            var document = Translate(source);
            Assert.Equal(Status.Translating, document.Status.Status);
            Assert.True(page.Cancel.CanExecute(document));

            page.Cancel.Execute(document);

            Assert.Equal(Status.Cancelled, document.Status.Status);
            Assert.True(page.Retry.CanExecute(document));
            // While the fake hangs, the document is Translating and Cancel is enabled. After
            // Cancel, Retry becomes available and no output file exists.
            Assert.False(File.Exists(document.DownloadFilePath));
        }
    }
}
