using System.Threading;
using System.Threading.Tasks;
using Domain.DocumentTranslation;

namespace Service.Contracts.Interfaces
{
    public interface IDocumentTranslator
    {
        /// <summary>
        /// Translates the document into its download file and returns that file's path; a refusal
        /// is a DocumentTranslationException with the server's message.
        /// </summary>
        Task<string> TranslateAsync(Document document, CancellationToken cancellation);
    }
}
