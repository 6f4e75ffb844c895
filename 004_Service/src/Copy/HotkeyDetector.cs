using System;
using Service.Contracts.Data;
using Service.Contracts.Interfaces;

namespace Service.Copy
{
    /// <summary>
    /// The copy shortcut, starting from the saved one (Ctrl+C when none is saved). Of the key
    /// presses it hears, it reports those of exactly the shortcut.
    /// </summary>
    public sealed class HotkeyDetector : IHotkeyDetector
    {
        public HotkeyDetector(Domain.Configuration.Settings settings, IKeyboard keyboard = null)
        {
            if (settings == null) throw new ArgumentNullException(nameof(settings));

            Key = (Key?)settings.UserPreferences.Key ?? Key.C;
            ModifierKey = (ModifierKey?)settings.UserPreferences.ModifierKey ?? ModifierKey.Control;
            if (keyboard != null)
            {
                keyboard.KeyPressed += (sender, press) =>
                {
                    if (press.Key == Key && press.Modifiers == ModifierKey)
                    {
                        HotkeyPressed?.Invoke(this, press);
                    }
                };
            }
        }

        public event EventHandler<KeyPress> HotkeyPressed;

        public Key Key { get; set; }

        public ModifierKey ModifierKey { get; set; }
    }
}
