/*
 * Routing selector for a local setup that keeps the configured address's scheme, host and path but
 * replaces the port. RPC and browser URLs use 8082, with RPC using no authentication, and download
 * URLs use 8080. URLs not overridden here come from the base selector.
 */
using Library.Url;
using System;

namespace Domain.Configuration.Routing
{
    public sealed class LocalUrlRootsSelector : UrlRootsSelector
    {
        private static readonly ushort port = 8082;
        private static readonly ushort downloadPort = 8080;

        public LocalUrlRootsSelector(
            UrlRootsConfig config) : base(config)
        {
        }

        private string CreateAddressWithPort(ushort port)
        {
            var builder = new UriBuilder(Config.Address)
            {
                Port = port,
            };
            return builder.Uri.AbsoluteUri;
        }

        public override Url GetRpcUrl() =>
            new Url(CreateAddressWithPort(port), 
                    Authentication.None);

        public override Url GetDownloadUrl() =>
            new Url(CreateAddressWithPort(downloadPort));

        public override Url GetBrowserUrl() =>
            new Url(CreateAddressWithPort(port));
    }
}
