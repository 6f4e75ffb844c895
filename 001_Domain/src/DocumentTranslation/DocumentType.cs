/*
 * Four document kinds with implicit values 0 to 3, so PlainText is the default.
 */
namespace Domain.DocumentTranslation
{
    public enum DocumentType
    {
        PlainText,

        Hypertext,

        WordDocument,

        PowerPointPresentation
    }
}
