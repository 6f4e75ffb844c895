/*
 * Plain bag of user preferences: two exit-prompt flags and a key with a modifier, both of which
 * are nullable and may be unset.
 */
namespace Domain.Configuration
{
    public class UserPreferences
    {
        public bool ExitWithoutPrompt { get; set; }
        public bool ExitFromMenuWithoutPrompt { get; set; }

        public int? Key { get; set; }
        public int? ModifierKey { get; set; }
    }
}
