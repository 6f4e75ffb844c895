/*
 * Chooses a selector class from UrlRootsConfig.Server, which is matched after invariant
 * lowercasing, so "Test" and "TEST" both pick the test selector.
 */
using System;

namespace Domain.Configuration.Routing
{
    public sealed class UrlRootsSelectorFactory : IUrlRootsSelectorFactory
    {
        public IUrlRootsSelector Create(UrlRootsConfig config)
        {
            // Server must be non-null here; any key that is not recognized, including an empty
            // one, falls back to the default selector, which uses Address for all roots.
            var server = config.Server.ToLowerInvariant();
            switch (server)
            {
                case testServerKey:
                    return new TestUrlRootsSelector(config);

                case localServerKey:
                    return new LocalUrlRootsSelector(config);

                case liveServerKey:
                    return new LiveUrlRootsSelector(config);

                default:
                    return new UrlRootsSelector(config);
            }
        }

        private const string localServerKey = "local";
        private const string testServerKey = "test";
        private const string liveServerKey = "live";
    }
}
