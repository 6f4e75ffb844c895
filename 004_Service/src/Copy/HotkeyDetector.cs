using System;
using Service.Contracts.Data;
using Service.Contracts.Interfaces;

namespace Service.Copy
{
    /// <summary>
    /// The copy shortcut, starting from the saved one (Ctrl+C when none is saved).
    /// </summary>
    public sealed class HotkeyDetector : IHotkeyDetector
    {
        public HotkeyDetector(Domain.Configuration.Settings settings)
        {
            if (settings == null) throw new ArgumentNullException(nameof(settings));

            Key = (Key?)settings.UserPreferences.Key ?? Key.C;
            ModifierKey = (ModifierKey?)settings.UserPreferences.ModifierKey ?? ModifierKey.Control;
        }

        public Key Key { get; set; }

        public ModifierKey ModifierKey { get; set; }
    }
}
