using System;
using System.Threading.Tasks;

namespace Service.Contracts.Interfaces
{
    /// <summary>
    /// The translator page.
    /// </summary>
    public interface ITranslator
    {
        void SetTextToTranslate(ITranslationRequest translationRequest);
    }

    /// <summary>
    /// What the translator page reports, and its Insert button.
    /// </summary>
    public interface ITranslatorBridge
    {
        event EventHandler TranslationReady;

        event EventHandler TranslationRequested;

        Task SetApplyButtonStatusAsync(bool isEnabled);
    }
}
