using System;
using System.Collections.Generic;
using System.Text;

namespace TORTALIX.General
{
    public static class WebTools
    {
        /// <summary>
        /// Adds the parameters to the URL as an encoded query string, after any query it already has.
        /// </summary>
        public static string MakeUrl(string Url, IDictionary<string, object> Parameters)
        {
            if (Parameters == null || Parameters.Count == 0)
                return Url;
            StringBuilder Query = new StringBuilder();
            foreach (KeyValuePair<string, object> Parameter in Parameters)
            {
                if (Query.Length > 0)
                    Query.Append('&');
                Query.Append(Uri.EscapeDataString(Parameter.Key));
                Query.Append('=');
                Query.Append(Uri.EscapeDataString(Parameter.Value == null ? string.Empty : Convert.ToString(Parameter.Value, System.Globalization.CultureInfo.InvariantCulture)));
            }
            return Url + (Url.Contains("?") ? "&" : "?") + Query.ToString();
        }
    }
}
