/*
 * Selector for the test environment that attaches the configured authentication to the browser,
 * download and RPC roots, and can also embed a user name and password in the browser address. The
 * statistics root uses the alternate address, which falls back to Address, and carries no
 * authentication.
 */
using System;
using Library.Url;
using Url = Library.Url.Url;

namespace Domain.Configuration.Routing
{
    public sealed class TestUrlRootsSelector : UrlRootsSelector
    {
        private readonly Authentication authentication;

        public TestUrlRootsSelector(UrlRootsConfig config) : base(config)
        {
            authentication = config.GetAuthentication();
        }

        public override Url GetBrowserUrl()
        {
            string authenticatedAddress = CreateAuthenticatedAddress();
            return new Url(authenticatedAddress, authentication);
        }

        /// <summary>
        /// Splits BrowserAuthentication on colons and drops empty pieces: "u:p" sets user u and
        /// password p, "u" sets only the user, ":p" makes p the user, and any pieces after the
        /// second are ignored. Null or empty credentials return the bare address.
        /// </summary>
        private string CreateAuthenticatedAddress()
        {
            string credentials = Config.BrowserAuthentication;

            if (string.IsNullOrEmpty(credentials))
            {
                return Config.Address.AbsoluteUri;
            }

            var builder = new UriBuilder(Config.Address);

            string[] userNamePassword = credentials.Split(new[] { separator }, StringSplitOptions.RemoveEmptyEntries);
            if (userNamePassword.Length >= 1) builder.UserName = userNamePassword[0];
            if (userNamePassword.Length >= 2) builder.Password = userNamePassword[1];

            return builder.Uri.AbsoluteUri;
        }

        public override Url GetDownloadUrl()
        {
            return new Url(Config.Address.AbsoluteUri, authentication);
        }

        public override Url GetRpcUrl()
        {
            return new Url(Config.Address.AbsoluteUri, authentication);
        }

        public override Url GetStatisticsUrl()
        {
            return new Url(Config.AlternateAddress.AbsoluteUri);
        }

        private const string separator = ":";
    }
}
