using Service.Contracts.Interfaces;

namespace Presentation.Contracts.Interfaces
{
    /// <summary>
    /// A window that shows a translation request, such as the hint.
    /// </summary>
    public interface ITranslationRequestView
    {
        bool IsOpen { get; set; }

        ITranslationRequest TranslationRequest { get; }
    }
}
