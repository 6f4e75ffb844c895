/*
 * Builds the display text of a hotkey. Each modifier flag set in the modifier value adds its
 * localized name, in the dictionary's enumeration order, followed by the converted key, all joined
 * with "+".
 */
using System.Collections.Generic;
using System.Linq;
using Presentation.Pages.Settings;
using Service.Contracts.Data;

namespace Presentation.Hint
{
    internal sealed class HotkeyDisplayFormatter
    {
        private readonly HotkeyShortcutConverter converter = new HotkeyShortcutConverter();
        private static readonly string fallback = "?";
        private static readonly string separator = "+";

        private static readonly Dictionary<ModifierKey, string> modifiers = new Dictionary<ModifierKey, string>
        {
            { ModifierKey.Control, Localization.Views.Texts.key_ctrl },
            { ModifierKey.Shift, Localization.Views.Texts.key_shift },
            { ModifierKey.Alt, Localization.Views.Texts.key_alt }
        };

        public string Format(Key key, ModifierKey modifier)
        {
            // HasFlag tests each of the three known modifiers, so Control|Shift yields two parts
            // and flags outside the dictionary are ignored.
            var parts = Enumerable
                .Where(modifiers.Keys, mod => modifier.HasFlag(mod))
                .Select(mod => new { mod, res = modifiers.TryGetValue(mod, out var v) ? (true, v) : (false, null) })
                .Where(e => e.res.Item1)
                .Select(e => e.res.Item2);

            // A key that the converter maps to null shows as "?"; with no modifier flags set, the
            // result is just this key text.
            var keyText = converter.Convert(key)?.ToString() ?? fallback;

            return string.Join(separator, Enumerable.Concat(parts, new[] { keyText }));
        }
    }
}
