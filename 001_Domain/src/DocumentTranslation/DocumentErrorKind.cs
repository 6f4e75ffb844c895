/*
 * Document error kinds with implicit values 0 to 3, so Unspecified is the default.
 */
namespace Domain.DocumentTranslation
{
    public enum DocumentErrorKind
    {
        Unspecified,
        NonexistingDocument,
        UnsupportedTargetLanguage,
        UnsupportedLanguagePair
    }
}
