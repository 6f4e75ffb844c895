/*
 * Collects name-value pairs, duplicate names included, and renders them as a query string.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Library.Url
{
    /// <summary>
    /// Query parameters, kept in the order they were added.
    /// </summary>
    public class UrlQuery
    {
        private readonly List<KeyValuePair<string, string>> parameters = new List<KeyValuePair<string, string>>();

        public void AddParameter(string name, string value)
        {
            parameters.Add(new KeyValuePair<string, string>(name, value));
        }

        internal IEnumerable<KeyValuePair<string, string>> Parameters => parameters;

        /// <summary>
        /// Names and values are percent-escaped and a null value becomes empty, so adding ("q", "a
        /// b") and ("x", null) gives q=a%20b&amp;x=.
        /// </summary>
        public override string ToString() =>
            string.Join("&", parameters.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value ?? string.Empty)));
    }
}
