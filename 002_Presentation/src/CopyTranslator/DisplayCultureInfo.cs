/*
 * Pairs a language key with the text shown for it. The shared Auto instance marks an undetermined
 * language, and ToString returns the display name so lists can show instances directly.
 */
namespace Presentation.CopyTranslator
{
    public class DisplayCultureInfo
    {
        private const string undeterminedKey = "auto";
        private const string undeterminedDisplayName = "Auto";

        public static readonly DisplayCultureInfo Auto = new DisplayCultureInfo(undeterminedKey, undeterminedDisplayName);

        public DisplayCultureInfo(string languageKey, string displayName)
        {
            LanguageKey = languageKey;
            DisplayName = displayName;
        }

        public string DisplayName { get; }

        /// <summary>
        /// Compares by key with ordinal equality, so any instance created with the key "auto"
        /// counts as undetermined, not only Auto.
        /// </summary>
        public bool IsUndetermined => LanguageKey == undeterminedKey;

        public string LanguageKey { get; }

        public override string ToString()
        {
            return DisplayName;
        }
    }
}
