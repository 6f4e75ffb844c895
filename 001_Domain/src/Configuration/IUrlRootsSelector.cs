using Library.Url;

namespace Domain.Configuration
{
    /// <summary>
    /// Encapsulates the logic for choosing the UrlRoots in a given environment 
    /// </summary>
    public interface IUrlRootsSelector
    {
        Url GetBrowserUrl();

        Url GetDownloadUrl();

        Url GetRpcUrl();

        Url GetStatisticsUrl();
    }
}
