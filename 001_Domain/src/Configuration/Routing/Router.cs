/*
 * Builds the fixed set of application URLs once, at construction, from the environment's root
 * URLs, the configured route paths, the current culture and the app version. Most routes join a
 * root and a path and then add a query that names the culture and the app version. The documents
 * and statistics routes are taken whole from the configuration, and the two download routes add an
 * architecture segment to the download root. The result is held in Routes and is not rebuilt, so a
 * new culture or version needs a new Router.
 */
using Domain.Common;
using Library.Url;
using System.Collections.Generic;
using System.Globalization;

namespace Domain.Configuration.Routing
{
    public class Router
    {
        public Router(
            IUrlRoots urlRoots,
            RoutesConfig routesConfig,
            CultureInfo currentCulture,
            string appVersion)
        {
            // The culture helper supplies both the culture query value and the path for the
            // password-forgotten page, so that route is not read from RoutesConfig.
            var cultureHelper = new CultureParameterWorkaround();
            string cultureParameter = cultureHelper.GetCultureParameter(currentCulture);
            string passwordForgottenPath = cultureHelper.GetPasswordForgottenPath(currentCulture);
            // The download base is computed once and shared by the x86 and x64 routes below, which
            // get no culture or version query.
            Url downloadUrl = urlRoots.DownloadUrl.AppendSubPath(routesConfig.Download);
            // The RPC root serves the API, shortcut help, feedback, password-forgotten and Pro
            // routes, and the browser root serves the translator, privacy and Pro account routes.
            // StatisticsUrl comes from RoutesConfig.Statistics alone, not from
            // urlRoots.StatisticsUrl.
            Routes = new Routes
            {
                ApiUrl =
                    BuildUrl(
                        urlRoots.RpcUrl,
                        routesConfig.Api,
                        cultureParameter,
                        appVersion),
                CustomShortcutHelpUrl =
                    BuildUrl(
                        urlRoots.RpcUrl,
                        routesConfig.CustomShortcutHelp,
                        cultureParameter,
                        appVersion),
                FeedbackUrl =
                    BuildUrl(
                        urlRoots.RpcUrl,
                        routesConfig.Feedback,
                        cultureParameter,
                        appVersion),
                PasswordForgottenUrlRoot =
                    BuildUrl(
                        urlRoots.RpcUrl,
                        passwordForgottenPath,
                        cultureParameter,
                        appVersion),
                ProUrl =
                    BuildUrl(
                        urlRoots.RpcUrl,
                        routesConfig.Pro,
                        cultureParameter,
                        appVersion),
                TranslatorUrl =
                    BuildUrl(
                        urlRoots.BrowserUrl,
                        routesConfig.Translator,
                        cultureParameter,
                        appVersion),
                PrivacyUrl =
                    BuildUrl(
                        urlRoots.BrowserUrl,
                        routesConfig.Privacy,
                        cultureParameter,
                        appVersion),
                ProAccountUrl =
                    BuildUrl(
                        urlRoots.BrowserUrl,
                        routesConfig.ProAccount,
                        cultureParameter,
                        appVersion),
                DocTransUrl = new Url(routesConfig.DocTrans),
                StatisticsUrl = new Url(routesConfig.Statistics),
                Downloadx86Url = downloadUrl.AppendSubPath(x86Segment),
                Downloadx64Url = downloadUrl.AppendSubPath(x64Segment)
            };
        }

        public Routes Routes
        {
            get;
        }

        /// <summary>
        /// Appends the path to the root and then the two-parameter query; for a culture value en
        /// and version 1.2, the query carries il with value en and windows_app_version with value
        /// 1.2.
        /// </summary>
        private static Url BuildUrl(
            Url root,
            string path,
            string cultureParameter,
            string appVersion)
        {
            return root.AppendSubPath(path)
                .AppendQuery(new DeepLUrlQuery(cultureParameter, appVersion));
        }

        /// <summary>
        /// Each segment ends in a slash and is appended after the configured download path, one
        /// segment per processor architecture.
        /// </summary>
        private const string x64Segment = "x64/";
        private const string x86Segment = "x86/";

        private class DeepLUrlQuery : UrlQuery
        {
            /// <summary>
            /// These names appear in every URL built by BuildUrl, so changing them changes all of
            /// those links.
            /// </summary>
            private const string cultureParameterName = "il";
            private const string appVersionParameterName = "windows_app_version";

            public DeepLUrlQuery(string culture, string appVersion)
            {
                AddParameter(cultureParameterName, culture);
                AddParameter(appVersionParameterName, appVersion);
            }
        }

        private class DeepLProUrlQuery : UrlQuery
        {
            private static readonly IReadOnlyDictionary<string, string> queryParameters = new Dictionary<string, string>
            {
                ["utm_source"] = "win_app",
                ["utm_medium"] = "banner",
                ["utm_campaign"] = "menu_banner"
            };

            public DeepLProUrlQuery()
            {
                foreach (KeyValuePair<string, string> param in queryParameters)
                {
                    AddParameter(param.Key, param.Value);
                }
            }
        }
    }
}
