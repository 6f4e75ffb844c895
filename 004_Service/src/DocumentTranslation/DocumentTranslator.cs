using System;
using System.Threading;
using System.Threading.Tasks;
using Domain.DocumentTranslation;
using Service.Contracts.Exceptions;
using Service.Contracts.Interfaces;

namespace Service.DocumentTranslation
{
    /// <summary>
    /// Hands a document to the document server and reports the outcome.
    /// </summary>
    public sealed class DocumentTranslator : IDocumentTranslator
    {
        private readonly IDocumentServer server;

        public DocumentTranslator(IDocumentServer server)
        {
            this.server = server ?? throw new ArgumentNullException(nameof(server));
        }

        public async Task<string> TranslateAsync(Document document, CancellationToken cancellation)
        {
            try
            {
                await server.TranslateAsync(document.FileName, document.TargetLanguage, document.DownloadFilePath, cancellation);
                return document.DownloadFilePath;
            }
            catch (Exception e) when (!(e is OperationCanceledException))
            {
                throw new DocumentTranslationException(e.Message, e);
            }
        }
    }

    /// <summary>
    /// The document translation server.
    /// </summary>
    public interface IDocumentServer
    {
        /// <summary>
        /// Writes the translation of the source file at the target path; a refusal throws with the
        /// server's message.
        /// </summary>
        Task TranslateAsync(string sourceFile, string targetLanguage, string targetFile, CancellationToken cancellation);
    }
}
