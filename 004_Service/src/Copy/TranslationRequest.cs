/*
 * Carries the text copied from a program together with that program's id and details. A flag marks
 * it as a preliminary request (the hint stage) or a direct one. ToDirectRequest builds a new
 * request with the same data and the flag cleared.
 */
using Domain.Configuration;
using Service.Contracts.Interfaces;

namespace Service.Copy
{
    public sealed class TranslationRequest : ITranslationRequest
    {
        public TranslationRequest(string text, int sourceProcessId, ProcessInfo processInfo, bool isPreliminaryRequest)
        {
            Text = text;
            SourceProcessId = sourceProcessId;
            ProcessInfo = processInfo;
            IsPreliminaryRequest = isPreliminaryRequest;
        }

        public string Text { get; }

        public int SourceProcessId { get; }

        public ProcessInfo ProcessInfo { get; }

        public bool IsPreliminaryRequest { get; }

        /// <summary>
        /// A new instance is returned because every property is read-only.
        /// </summary>
        public ITranslationRequest ToDirectRequest() => new TranslationRequest(Text, SourceProcessId, ProcessInfo, false);
    }
}
