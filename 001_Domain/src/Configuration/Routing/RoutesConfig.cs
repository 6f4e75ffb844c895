/*
 * Immutable set of the ten route strings that Router turns into URLs. The constructor rejects a
 * null argument with an ArgumentNullException that names the parameter. It checks the arguments in
 * declaration order, so the first null one is reported, and empty strings pass. Router treats
 * DocTrans and Statistics as whole URLs and the other routes as sub-paths appended to a root, and
 * it extends Download further with architecture segments.
 */
using System;

namespace Domain.Configuration.Routing
{
    public sealed class RoutesConfig
    {
        /// <summary>
        /// All ten arguments are positional strings of the same type, so swapping two still
        /// compiles and only shows up as wrong links.
        /// </summary>
        public RoutesConfig(
            string apiRoute,
            string docTransRoute,
            string downloadRoute,
            string translatorRoute,
            string privacyRoute,
            string feedbackRoute,
            string proRoute,
            string proAccountRoute,
            string statisticsRoute,
            string customShortcutHelpRoute)
        {
            Api = apiRoute ?? throw new ArgumentNullException(nameof(apiRoute));
            DocTrans = docTransRoute ?? throw new ArgumentNullException(nameof(docTransRoute));
            Download = downloadRoute ?? throw new ArgumentNullException(nameof(downloadRoute));
            Translator = translatorRoute ?? throw new ArgumentNullException(nameof(translatorRoute));
            Privacy = privacyRoute ?? throw new ArgumentNullException(nameof(privacyRoute));
            Feedback = feedbackRoute ?? throw new ArgumentNullException(nameof(feedbackRoute));
            Pro = proRoute ?? throw new ArgumentNullException(nameof(proRoute));
            ProAccount = proAccountRoute ?? throw new ArgumentNullException(nameof(proAccountRoute));
            Statistics = statisticsRoute ?? throw new ArgumentNullException(nameof(statisticsRoute));
            CustomShortcutHelp = customShortcutHelpRoute ?? throw new ArgumentNullException(nameof(customShortcutHelpRoute));
        }

        /// <summary>
        /// Appended to the RPC root and then given the culture and version query.
        /// </summary>
        public string Api
        {
            get;
        }

        /// <summary>
        /// Passed straight to a Url constructor, so it must be a complete address rather than a
        /// path.
        /// </summary>
        public string DocTrans
        {
            get;
        }

        public string Download
        {
            get;
        }

        public string Translator
        {
            get;
        }

        public string Privacy
        {
            get;
        }

        public string Feedback
        {
            get;
        }

        public string Pro
        {
            get;
        }

        public string ProAccount
        {
            get;
        }

        public string Statistics
        {
            get;
        }

        public string CustomShortcutHelp
        {
            get;
        }
    }
}
