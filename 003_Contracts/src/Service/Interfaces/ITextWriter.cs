using Service.Contracts.Data;

namespace Service.Contracts.Interfaces
{
    public interface ITextWriter
    {
        void WriteToClipboard(TranslatedText translatedText, ITranslationRequest translationRequest);

        /// <summary>
        /// Pastes the text into the request's source program; false when that failed.
        /// </summary>
        bool Paste(TranslatedText translatedText, ITranslationRequest translationRequest);
    }
}
