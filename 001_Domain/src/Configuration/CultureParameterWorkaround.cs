/*
 * Maps a CultureInfo to the culture string sent as a parameter and to the password-forgotten
 * support path for that culture. Both methods read only static tables, so one instance can serve
 * any number of calls in any order.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;

namespace Domain.Configuration
{
    /// <summary>
    /// Makes sure that only supported cultures are used as parameters.
    /// </summary>
    internal sealed class CultureParameterWorkaround
    {
        /// <summary>
        /// Languages in this set are sent in two-letter form, and any other culture is sent by its
        /// full name. The ja and zh entries have no path in the table below.
        /// </summary>
        private static readonly HashSet<string> supportedTwoLetterCultures = new HashSet<string> { "en", "fr", "de", "nl", "pl", "ru", "it", "es", "ja", "zh" };
        private static readonly string defaultPasswordForgottenPath = "/en/support/question/password_forgotten";
        /// <summary>
        /// Keys are matched case-sensitively, first against CultureInfo.Name and then against the
        /// two-letter code, so pt-BR wins over the plain pt entry.
        /// </summary>
        private static readonly ReadOnlyDictionary<string, string> passwordForgottenPaths = new ReadOnlyDictionary<string, string>(new Dictionary<string, string>
        {
            // Languages via TwoLetterISOLanguageName
            {"en", "/en/support/question/password_forgotten"},
            {"fr", "/fr/support/question/mot_de_passe_oubli%C3%A9"},
            {"de", "/de/support/question/passwort_vergessen"},
            {"nl", "/nl/support/question/wachtwoord_vergeten"},
            {"pl", "/pl/support/question/odzyskiwanie_has%C5%82a"},
            {"ru", "/ru/support/question/%D0%B7%D0%B0%D0%B1%D1%8B%D0%BB%D0%B8_%D0%BF%D0%B0%D1%80%D0%BE%D0%BB%D1%8C"},
            {"it", "/it/support/question/password_dimenticata"},
            {"es", "/es/support/question/he_olvidado_mi_contrase%C3%B1a" },

            // Language + Country of choice
            {"pt", "/pt-PT/support/question/esqueci-me_da_minha_palavra-passe"},
            {"pt-BR", "/pt-BR/support/question/esqueci_a_minha_senha"},
        });

        internal string GetCultureParameter(CultureInfo currentCulture)
        {
            // For example, de-AT gives "de", while pt-BR, whose "pt" is not in the set, gives
            // "pt-BR".
            if (!supportedTwoLetterCultures.Contains(currentCulture.TwoLetterISOLanguageName))
            {
                return currentCulture.Name;
            }
            return currentCulture.TwoLetterISOLanguageName;
        }

        internal string GetPasswordForgottenPath(CultureInfo currentCulture)
        {
            // For pt-PT there is no full-name key, so the "pt" entry is used. A culture such as ja
            // matches neither key and falls through to the English default.
            if (passwordForgottenPaths.TryGetValue(currentCulture.Name, out var result))
                return result;
            else if (passwordForgottenPaths.TryGetValue(currentCulture.TwoLetterISOLanguageName, out var twoLetterResult))
                return twoLetterResult;

            return defaultPasswordForgottenPath;
        }
    }
}
