using Service.Contracts.Data;

namespace Presentation.Contracts.Interfaces
{
    /// <summary>
    /// Takes the translator page's Copy and Insert.
    /// </summary>
    public interface ITranslationApplyCopyHandler
    {
        void CopyToClipboard(TranslatedText translatedText);

        void Paste(TranslatedText translatedText);
    }
}
