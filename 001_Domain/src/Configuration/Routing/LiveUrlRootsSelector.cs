/*
 * Routing selector for the live setup. It overrides only the statistics URL, which it builds from
 * the configured alternate address.
 */
using Library.Url;

namespace Domain.Configuration.Routing
{
    public sealed class LiveUrlRootsSelector : UrlRootsSelector
    {
        public LiveUrlRootsSelector(
            UrlRootsConfig config) : base(config)
        {
        }

        public override Url GetStatisticsUrl() => 
            new Url(Config.AlternateAddress.AbsoluteUri);
    }
}
