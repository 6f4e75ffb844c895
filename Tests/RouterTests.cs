/*
 * Builds the app's routes from a URL-roots configuration and checks the resulting addresses for
 * each server kind. Build verifies the config, selects roots for the named server and hands them
 * to the router with the de-AT culture and version 1.2.3. These become the il=de and
 * windows_app_version query on browser and API routes.
 */
using System;
using System.Globalization;
using Domain.Configuration.Routing;
using Xunit;

namespace Tests
{
    public class RouterTests
    {
        /// <summary>
        /// Ten route pieces. Document translation and statistics are absolute URLs, and the rest
        /// are relative to the selected roots.
        /// </summary>
        private static readonly RoutesConfig routesConfig = new RoutesConfig(
            "api", "http://localhost:8090/documents", "download/", "translator", "privacy",
            "feedback", "pro", "account", "http://localhost:8091/statistics", "shortcut-help");

        private static Routes Build(string server, string address = "https://app.example.test/",
            string alternate = null, string mode = null, string authentication = null, string browserAuthentication = null)
        {
            var config = new UrlRootsConfig
            {
                Server = server,
                Address = new Uri(address),
                AlternateAddress = alternate == null ? null : new Uri(alternate),
                AuthenticationMode = mode,
                Authentication = authentication,
                BrowserAuthentication = browserAuthentication,
            };
            // Verify runs before the roots are built, so a malformed config fails here rather than
            // inside the router.
            config.Verify();
            var roots = new UrlRoots(new UrlRootsSelectorFactory().Create(config));
            return new Router(roots, routesConfig, new CultureInfo("de-AT"), "1.2.3").Routes;
        }

        [Fact]
        public void LiveServerBuildsEveryRouteWithCultureAndVersion()
        {
            var routes = Build("Live");

            // Only the language part of de-AT goes into il.
            Assert.Equal("https://app.example.test/api?il=de&windows_app_version=1.2.3", routes.ApiUrl.FullPathWithQuery);
            Assert.Equal("https://app.example.test/de/support/question/passwort_vergessen?il=de&windows_app_version=1.2.3", routes.PasswordForgottenUrlRoot.FullPathWithQuery);
            // Download routes carry no query.
            Assert.Equal("https://app.example.test/download/x64/", routes.Downloadx64Url.FullPathWithQuery);
            // An absolute route is used unchanged, with no root and no query.
            Assert.Equal("http://localhost:8090/documents", routes.DocTransUrl.FullPathWithQuery);
        }

        [Fact]
        public void TestServerPutsBrowserCredentialsIntoBrowserRoutesOnly()
        {
            var routes = Build("test", mode: "Basic", authentication: "secret", browserAuthentication: "user:pw");

            // The browser credentials appear as user info in the translator URL but not in the
            // feedback URL, and the separate authentication value appears in neither.
            Assert.Equal("https://user:pw@app.example.test/translator?il=de&windows_app_version=1.2.3", routes.TranslatorUrl.FullPathWithQuery);
            Assert.Equal("https://app.example.test/feedback?il=de&windows_app_version=1.2.3", routes.FeedbackUrl.FullPathWithQuery);
        }

        [Fact]
        public void LocalServerUsesItsFixedPorts()
        {
            var routes = Build("local", "http://localhost:9000/");

            // Under "local" the roots use fixed ports, 8082 for these pages and 8080 for
            // downloads, not the configured port 9000.
            Assert.Equal("http://localhost:8082/pro?il=de&windows_app_version=1.2.3", routes.ProUrl.FullPathWithQuery);
            Assert.Equal("http://localhost:8082/privacy?il=de&windows_app_version=1.2.3", routes.PrivacyUrl.FullPathWithQuery);
            Assert.Equal("http://localhost:8080/download/x86/", routes.Downloadx86Url.FullPathWithQuery);
        }

        [Fact]
        public void UnknownServerUsesTheAddressForEveryRoot()
        {
            var routes = Build("elsewhere", "http://localhost:7000/root/");

            // The address's own path "/root/" is kept as the base for the route.
            Assert.Equal("http://localhost:7000/root/account?il=de&windows_app_version=1.2.3", routes.ProAccountUrl.FullPathWithQuery);
        }

        [Fact]
        public void RelativeAddressIsARoutesConfigurationError()
        {
            var config = new UrlRootsConfig { Server = "local", Address = new Uri("/relative", UriKind.Relative) };

            // The underlying ArgumentException about the relative address is kept as the inner
            // exception.
            var error = Assert.Throws<RoutesConfigurationException>(() => config.Verify());
            Assert.IsType<ArgumentException>(error.InnerException);
        }
    }
}
