using System.Collections.Generic;
using System.Linq;

namespace Library.Url
{
    /// <summary>
    /// An address with its query. Appending returns a new Url and leaves this one as it is.
    /// </summary>
    public sealed class Url : IUrl
    {
        private readonly string path;
        private readonly UrlQuery query = new UrlQuery();

        public Url(string path, Authentication authentication = null)
        {
            this.path = path ?? string.Empty;
            Authentication = authentication ?? Authentication.None;
        }

        private Url(string path, Authentication authentication, IEnumerable<KeyValuePair<string, string>> parameters)
            : this(path, authentication)
        {
            foreach (var parameter in parameters)
            {
                query.AddParameter(parameter.Key, parameter.Value);
            }
        }

        public Authentication Authentication { get; }

        public string FullPathWithQuery => query.Parameters.Any() ? path + "?" + query : path;

        /// <summary>
        /// Joins the sub-path to the path with exactly one slash between them.
        /// </summary>
        public Url AppendSubPath(string subPath)
        {
            if (string.IsNullOrEmpty(subPath))
            {
                return this;
            }

            return new Url(path.TrimEnd('/') + "/" + subPath.TrimStart('/'), Authentication, query.Parameters);
        }

        public Url AppendQuery(UrlQuery additional)
        {
            return new Url(path, Authentication, query.Parameters.Concat(additional.Parameters));
        }

        public override string ToString() => FullPathWithQuery;
    }
}
