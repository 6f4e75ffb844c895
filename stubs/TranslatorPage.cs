// Stand-in for the browser that shows the server's translator web page. Its "translation" is the
// source text behind the target language's tag, e.g. "[DE] Good morning".
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Localization.Views;
using Presentation.Contracts.Interfaces;
using Service.Contracts.Data;
using Service.Contracts.Interfaces;

namespace Stubs
{
    /// <summary>
    /// A change of source text or language rewrites the translation as the bracketed language tag
    /// plus the text, or as empty when there is no text. Insert starts disabled until
    /// SetApplyButtonStatusAsync enables it. TranslationReady is posted to the current context, so
    /// it fires after SetTextToTranslate returns with the box filled.
    /// </summary>
    public sealed class TranslatorPage : Panel, ITranslator, ITranslatorBridge
    {
        private readonly TextBox source = new TextBox { Multiline = true, Width = 400, Height = 120 };
        private readonly ComboBox language = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly TextBox translation = new TextBox { Multiline = true, ReadOnly = true, Width = 400, Height = 120 };
        private readonly Button insert = new Button { Text = Texts.translator_insert, Enabled = false, AutoSize = true };

        public TranslatorPage()
        {
            language.Items.AddRange(new object[] { "DE", "EN", "ES", "FR", "IT", "JA", "NL", "PL" });
            language.SelectedIndex = 0;
            var copy = new Button { Text = Texts.translator_copy, AutoSize = true };
            var translateDocument = new Button { Text = Texts.translator_translate_document, AutoSize = true };
            copy.Click += (sender, e) => ApplyCopyHandler.CopyToClipboard(new TranslatedText(translation.Text));
            insert.Click += (sender, e) => ApplyCopyHandler.Paste(new TranslatedText(translation.Text));
            translateDocument.Click += (sender, e) => TranslationRequested?.Invoke(this, EventArgs.Empty);
            source.TextChanged += (sender, e) => Translate();
            language.SelectedIndexChanged += (sender, e) => Translate();

            var layout = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, Padding = new Padding(12) };
            var buttons = new FlowLayoutPanel { AutoSize = true };
            buttons.Controls.AddRange(new Control[] { copy, insert, translateDocument });
            layout.Controls.AddRange(new Control[] { source, language, translation, buttons });
            Controls.Add(layout);
        }

        public event EventHandler TranslationReady;

        public event EventHandler TranslationRequested;

        /// <summary>
        /// Takes Copy and Insert; set once it exists.
        /// </summary>
        public ITranslationApplyCopyHandler ApplyCopyHandler { get; set; }

        /// <summary>
        /// Like the web page, the translation is ready a moment after the text arrives.
        /// </summary>
        public void SetTextToTranslate(ITranslationRequest translationRequest)
        {
            var context = SynchronizationContext.Current;
            source.Text = translationRequest.Text;
            context.Post(_ => TranslationReady?.Invoke(this, EventArgs.Empty), null);
        }

        public Task SetApplyButtonStatusAsync(bool isEnabled)
        {
            insert.Enabled = isEnabled;
            return Task.CompletedTask;
        }

        private void Translate()
        {
            translation.Text = source.Text.Length == 0 ? string.Empty : $"[{language.SelectedItem}] {source.Text}";
        }
    }
}
