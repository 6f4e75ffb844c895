/*
 * Wraps the text of a translation that is copied or pasted.
 */
namespace Service.Contracts.Data
{
    public sealed class TranslatedText
    {
        public TranslatedText(string text)
        {
            Text = text;
        }

        public string Text { get; }
    }
}
