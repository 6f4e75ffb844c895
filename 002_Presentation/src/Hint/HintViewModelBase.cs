/*
 * Keeps the hint's long and short texts in line with the settings. Both texts are built at
 * construction and rebuilt whenever Settings raises a change of IsDirectTranslationActive. While
 * direct translation is on, they show the detector's current hotkey formatted by
 * HotkeyDisplayFormatter; otherwise they show fixed localized texts. Dispose must be called to
 * release the handler held on the shared Settings.
 */
using System;
using System.ComponentModel;
using Domain.Configuration;
using Library.Presentation;
using Localization.Views;
using Service.Contracts.Interfaces;

namespace Presentation.Hint
{
    public class HintViewModelBase : ViewModelBase, IDisposable
    {
        private readonly Settings settings;
        private readonly IHotkeyDetector hotkeyDetector;
        private string hintText;
        private string hintTextSmall;
        private readonly HotkeyDisplayFormatter hotkeyDisplayFormatter = new HotkeyDisplayFormatter();

        public HintViewModelBase(Settings settings, IHotkeyDetector hotkeyDetector)
        {
            this.settings = settings ?? throw new ArgumentNullException(nameof(settings));
            this.hotkeyDetector = hotkeyDetector ?? throw new ArgumentNullException(nameof(hotkeyDetector));

            // Detached again in Dispose.
            this.settings.PropertyChanged += SettingsPropertyChanged;

            // Both texts are filled before any view binds, so they hold a value as soon as the
            // object exists.
            SetHintText();
            SetHintTextSmall();
        }

        public string HintText
        {
            get => hintText;
            private set => SetAndRaisePropertyChanged(ref hintText, value);
        }

        public string HintTextSmall
        {
            get => hintTextSmall;
            private set => SetAndRaisePropertyChanged(ref hintTextSmall, value);
        }

        private void SetHintTextSmall()
        {
            // For example, with Control and key A the short text is the ctrl key text, "+" and the
            // converted key. The long text embeds that same string in hint_text_modified_shortcut.
            HintTextSmall = settings.IsDirectTranslationActive
                ? hotkeyDisplayFormatter.Format(hotkeyDetector.Key, hotkeyDetector.ModifierKey)
                : Texts.quick_translation_shortcut_with_quick_translation_deactivated;
        }

        private void SetHintText()
        {
            HintText = settings.IsDirectTranslationActive
                ? string.Format(Texts.hint_text_modified_shortcut, hotkeyDisplayFormatter.Format(hotkeyDetector.Key, hotkeyDetector.ModifierKey))
                : Texts.hint_text_with_quick_translation_deactivated;
        }

        private void SettingsPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only this property triggers a rebuild, and the hotkey is read from the detector
            // again at that point. A hotkey change on its own therefore does not refresh the
            // texts.
            if (e.PropertyName == nameof(Settings.IsDirectTranslationActive))
            {
                SetHintText();
                SetHintTextSmall();
            }
        }

        public void Dispose()
        {
            settings.PropertyChanged -= SettingsPropertyChanged;
        }
    }
}
