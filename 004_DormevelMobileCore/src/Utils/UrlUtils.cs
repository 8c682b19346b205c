/*
 * Parses a URL's query string into a dictionary and tests whether a link points at the site's
 * domain or at an order-details address. Empty input yields null or false. Any other string goes
 * through new Uri, which throws for text that is not an absolute URI.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dormevel.Mobile.Core.Utils
{
    public static class UrlUtils
    {
        public static Dictionary<string, string> GetUrlParameters(string url)
        {
            if (string.IsNullOrEmpty(url))
                return null;

            return GetUrlParameters(new Uri(url));
        }

        public static Dictionary<string, string> GetUrlParameters(Uri uri)
        {
            if (uri == null)
                return null;

            // A URL without a query returns null, not an empty dictionary, so callers must check
            // for null.
            if (string.IsNullOrWhiteSpace(uri.Query))
            {
                return null;
            }

            // Uri.Query starts with '?', which is cut off here. E.g. "?a=1&b=x%20y&a=2" gives {a:
            // "1", b: "x y"}.
            var paramsString = uri.Query.Substring(uri.Query.IndexOf('?') + 1);
            var paramsEntries = paramsString.Split('&');
            // Pairs without exactly one '=' are dropped, so "a=b=c" and "flag" vanish. For a repeated
            // key the first value is kept.
            var paramsDictionary = paramsEntries.Select(o => o.Split('='))
                            .Where(items => items.Count() == 2)
                            .GroupBy(pair => Uri.UnescapeDataString(pair[0]))
                            .ToDictionary(group => group.Key, group => Uri.UnescapeDataString(group.First()[1]));

            return paramsDictionary;
        }

        public static bool IsDormevelLink(this string link)
        {
            if (string.IsNullOrEmpty(link))
            {
                return false;
            }

            var uri = new Uri(link);
            // The host must be the domain itself or one of its subdomains.
            var lowerHost = uri.Host.ToLower();
            // The host is lowercased before comparing, so the Domain constant matches only when
            // written in lowercase.
            var host = lowerHost == GlobalConstants.WebSite.Domain
                       || lowerHost.EndsWith("." + GlobalConstants.WebSite.Domain);

            return host;
        }

        public static bool IsOrderDetailsLink(this string link)
        {
            if (string.IsNullOrEmpty(link))
                return false;

            var uri = new Uri(link);
            // Plain substring test over the whole absolute URI, query included.
            var check = uri.AbsoluteUri.Contains(GlobalConstants.WebSite.OrderDetails);

            return check;
        }
    }
}
