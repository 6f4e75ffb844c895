/*
 * Holds the twelve finished application URLs as read-only IUrl values for consumers. The setters
 * are internal, so code outside this assembly can only read them. In the shown code, Router
 * assigns every property once in its constructor, and a Routes created any other way keeps null
 * properties until they are set.
 */
using Library.Url;

namespace Domain.Configuration.Routing
{
    public sealed class Routes
    {
        public IUrl ApiUrl
        {
            get;
            internal set;
        }

        public IUrl DocTransUrl
        {
            get;
            internal set;
        }

        public IUrl Downloadx86Url
        {
            get;
            internal set;
        }

        public IUrl Downloadx64Url
        {
            get;
            internal set;
        }

        public IUrl TranslatorUrl
        {
            get;
            internal set;
        }

        public IUrl PrivacyUrl
        {
            get;
            internal set;
        }

        public IUrl FeedbackUrl
        {
            get;
            internal set;
        }

        public IUrl PasswordForgottenUrlRoot
        {
            get;
            internal set;
        }

        public IUrl ProUrl
        {
            get;
            internal set;
        }

        public IUrl ProAccountUrl
        {
            get;
            internal set;
        }

        /// <summary>
        /// Taken from RoutesConfig.Statistics, not from the statistics root URL.
        /// </summary>
        public IUrl StatisticsUrl
        {
            get;
            internal set;
        }

        public IUrl CustomShortcutHelpUrl
        {
            get;
            internal set;
        }
    }
}
