using Domain.Configuration;

namespace Service.Contracts.Interfaces
{
    /// <summary>
    /// Text copied in another program. A preliminary request opens the hint, a direct one the
    /// translator.
    /// </summary>
    public interface ITranslationRequest
    {
        string Text { get; }

        int SourceProcessId { get; }

        ProcessInfo ProcessInfo { get; }

        bool IsPreliminaryRequest { get; }

        ITranslationRequest ToDirectRequest();
    }
}
