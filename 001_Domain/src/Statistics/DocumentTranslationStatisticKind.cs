/*
 * Eleven document-translation event kinds, mostly clicks plus success and failure outcomes; the
 * values are implicit, 0 to 10, so reordering them changes the numbers.
 */
namespace Domain.Statistics
{
    public enum DocumentTranslationStatisticKind
    {
        TranslatorFileDropped,
        ProBannerClicked,
        OpenClicked,
        RetryClicked,
        CancelClicked,
        DeleteClicked,
        UpgradeBannerClicked,
        LanguageSelectionCancelClicked,
        LanguageSelectionLanguageClicked,
        TranslationSuccessful,
        TranslationFailed
    }
}
