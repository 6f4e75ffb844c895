/*
 * Builds page addresses from the configured routes and opens them in the default browser through
 * the process helper.
 */
using System;
using Domain.Configuration.Routing;
using Library.Process;
using Library.Url;
using Presentation.Contracts.Interfaces;

namespace Service.Sites
{
    /// <summary>
    /// Opens the server's pages in the user's browser.
    /// </summary>
    public sealed class ExternalSites : IDisplayExternalSites
    {
        private readonly Routes routes;

        public ExternalSites(Routes routes)
        {
            this.routes = routes ?? throw new ArgumentNullException(nameof(routes));
        }

        public void ShowFeedbackSite() => Open(routes.FeedbackUrl.FullPathWithQuery);

        public void ShowPasswordForgottenPage() => Open(routes.PasswordForgottenUrlRoot.FullPathWithQuery);

        public void ShowProSite(UrlQuery query)
        {
            var address = routes.ProUrl.FullPathWithQuery;
            // The query's string form is appended with the right separator. Example: an address
            // ending in /pro becomes /pro?a=1, and one that already ends in /pro?b=2 becomes
            // /pro?b=2&a=1.
            Open(query == null ? address : address + (address.Contains("?") ? "&" : "?") + query);
        }

        /// <summary>
        /// An address that does not parse as an absolute URI throws here, before any browser is
        /// started.
        /// </summary>
        private static void Open(string address) => ProcessHelper.OpenExternalWebsite(new Uri(address));
    }
}
