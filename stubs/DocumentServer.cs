// Stand-in for the document translation server. It takes a moment, then writes the "translated"
// file at the path it is given: the source's content, for text files behind the target language's
// tag (e.g. "[DE] Good morning"). Like the server, it takes only the document types it knows.
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Service.DocumentTranslation;

namespace Stubs
{
    public sealed class DocumentServer : IDocumentServer
    {
        private static readonly string[] textTypes = { ".txt", ".htm", ".html" };
        private static readonly string[] otherTypes = { ".docx", ".pptx" };

        public async Task TranslateAsync(string sourceFile, string targetLanguage, string targetFile, CancellationToken cancellation)
        {
            await Task.Delay(TimeSpan.FromSeconds(3), cancellation);
            var type = Path.GetExtension(sourceFile).ToLowerInvariant();
            if (textTypes.Contains(type))
            {
                File.WriteAllText(targetFile, $"[{targetLanguage.ToUpperInvariant()}] {File.ReadAllText(sourceFile)}");
            }
            else if (otherTypes.Contains(type))
            {
                File.Copy(sourceFile, targetFile);
            }
            else
            {
                throw new NotSupportedException($"The document type {type} is not supported.");
            }
        }
    }
}
