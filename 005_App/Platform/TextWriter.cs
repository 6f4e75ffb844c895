/*
 * Writes a translation to the clipboard. To paste, it then asks the keyboard to send a paste to
 * the program the request came from.
 */
using System.Windows.Forms;
using Service.Contracts.Data;
using Service.Contracts.Interfaces;
using Service.Copy;

namespace App.Platform
{
    /// <summary>
    /// Puts a translation on the clipboard, or pastes it into the program the request came from.
    /// </summary>
    public sealed class TextWriter : ITextWriter
    {
        private readonly IKeyboard keyboard;

        public TextWriter(IKeyboard keyboard)
        {
            this.keyboard = keyboard;
        }

        public void WriteToClipboard(TranslatedText translatedText, ITranslationRequest translationRequest)
        {
            // Empty or null text leaves the clipboard as it was, since Clipboard.SetText rejects
            // an empty string.
            if (!string.IsNullOrEmpty(translatedText.Text))
            {
                Clipboard.SetText(translatedText.Text);
            }
        }

        public bool Paste(TranslatedText translatedText, ITranslationRequest translationRequest)
        {
            if (translationRequest == null || string.IsNullOrEmpty(translatedText.Text))
            {
                return false;
            }

            Clipboard.SetText(translatedText.Text);
            // The clipboard already holds the translation at this point, so after a failed paste
            // it can still be pasted by hand.
            return keyboard.SendPaste(translationRequest.SourceProcessId);
        }
    }
}
