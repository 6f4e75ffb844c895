/*
 * Turns the mode and value strings into an Authentication and returns Authentication.None unless
 * both are non-blank; for example, a mode with an empty or whitespace value gives None.
 */
using Library.Url;

namespace Domain.Configuration.Routing
{
    public static class UrlRootsConfigExtensions
    {
        public static Authentication GetAuthentication(this UrlRootsConfig config)
        {
            if (string.IsNullOrWhiteSpace(config.AuthenticationMode) ||
                string.IsNullOrWhiteSpace(config.Authentication))
            {
                return Authentication.None;
            }

            return new Authentication(config.AuthenticationMode, config.Authentication);
        }
    }
}
