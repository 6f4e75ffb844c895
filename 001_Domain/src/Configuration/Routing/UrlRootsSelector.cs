/*
 * Default selector that uses Config.Address for every root; its virtual getters let subclasses for
 * specific environments replace individual roots.
 */
using System;
using Url = Library.Url.Url;

namespace Domain.Configuration.Routing
{
    public class UrlRootsSelector : IUrlRootsSelector
    {
        public UrlRootsSelector(UrlRootsConfig config)
        {
            // A null config throws ArgumentNullException here instead of failing on first use.
            Config = config ?? throw new ArgumentNullException(nameof(Config));
        }

        protected UrlRootsConfig Config
        {
            get;
        }

        public virtual Url GetBrowserUrl()
        {
            return CreateDefault();
        }

        public virtual Url GetDownloadUrl()
        {
            return CreateDefault();
        }

        public virtual Url GetRpcUrl()
        {
            return CreateDefault();
        }

        /// <summary>
        /// Delegates to the virtual GetRpcUrl, so a subclass that overrides only the RPC root also
        /// changes the statistics root.
        /// </summary>
        public virtual Url GetStatisticsUrl()
        {
            return GetRpcUrl();
        }

        private Url CreateDefault()
        {
            return new Url(Config.Address.AbsoluteUri);
        }
    }
}
