/*
 * Takes a snapshot of the four roots from a selector at construction, calling the browser,
 * download, RPC and statistics getters once each, in that order, so later changes to the selector
 * are not seen. A null selector throws ArgumentNullException.
 */
using System;
using Url = Library.Url.Url;

namespace Domain.Configuration.Routing
{
    public class UrlRoots : IUrlRoots
    {
        public UrlRoots(IUrlRootsSelector urlRootsSelector)
        {
            if (urlRootsSelector == null) throw new ArgumentNullException(nameof(urlRootsSelector));

            BrowserUrl = urlRootsSelector.GetBrowserUrl();
            DownloadUrl = urlRootsSelector.GetDownloadUrl();
            RpcUrl = urlRootsSelector.GetRpcUrl();
            StatisticsUrl = urlRootsSelector.GetStatisticsUrl();
        }

        public Url BrowserUrl { get; }
        public Url DownloadUrl { get; }
        public Url RpcUrl { get; }
        public Url StatisticsUrl { get; }
    }
}
