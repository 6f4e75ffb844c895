/*
 * Read-only set of four root Urls; UrlRoots fills them from a selector, and Router appends route
 * paths to them.
 */
using Library.Url;

namespace Domain.Configuration.Routing
{
    public interface IUrlRoots
    {
        Url BrowserUrl
        {
            get;
        }

        Url DownloadUrl
        {
            get;
        }

        Url RpcUrl
        {
            get;
        }

        Url StatisticsUrl
        {
            get;
        }
    }
}
