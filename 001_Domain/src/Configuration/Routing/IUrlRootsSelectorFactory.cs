namespace Domain.Configuration.Routing
{
    /// <summary>
    /// Abstract factory for UrlRootsSelectors
    /// </summary>
    public interface IUrlRootsSelectorFactory
    {
        /// <summary>
        /// Creates an UrlRootsSelector according to the given configuration.
        /// </summary>
        IUrlRootsSelector Create(UrlRootsConfig config);
    }
}
