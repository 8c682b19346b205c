/*
 * Result of WebManager.GetRequest: final URL plus optional headers, both null when building fails.
 */
using System.Collections.Generic;

namespace Dormevel.Mobile.Core.AL.WebView.Models
{
    public class UrlRequest
    {
        public string Url { get; set; }
        public Dictionary<string,string> Headers { get; set; }
    }
}
