/*
 * Builds web-view requests: a URL becomes a UrlRequest, site links are switched to https, and on
 * request the authentication query string is appended for them. Any failure is logged and yields
 * an empty request instead of an exception.
 */
using System;
using System.Collections.Generic;
using Dormevel.Mobile.Core.AL.WebView.Models;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.SL.Services;
using Dormevel.Mobile.Core.Utils;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;

namespace Dormevel.Mobile.Core.AL.WebView.Managers
{
    public class WebManager
    {
        private ILogger Logger { get; set; }
        protected string Caller => nameof(WebManager);
        
        private IAuthenticationManager _authManager;

        private IAuthenticationManager AuthManager =>
            _authManager ?? (_authManager = App.IoCContainer.Resolve<IAuthenticationManager>());

        public WebManager(ILogger logger)
        {
            Logger = logger;
        }

        public UrlRequest GetRequest(string url, string urlParams = "", bool addAuthParam = true, Dictionary<string, string> headers = null)
        {
            if(string.IsNullOrEmpty(url))
            {
                // An empty or null URL gives a request whose Url and Headers are both null.
                return new UrlRequest();
            }
            try
            {
                var request = new UrlRequest();

                UriBuilder uriBuilder = new UriBuilder(url);

                // The scheme is upgraded before the query is merged; the site check just below
                // still tests the original url string.
                SetHttpsForDormevelSite(uriBuilder);

                // Auth parameters are added only when asked for and the link passes the site
                // check; they follow any caller parameters after an '&'.
                if (addAuthParam && UrlUtils.IsDormevelLink(url))
                {
                    if (string.IsNullOrEmpty(urlParams))
                    {
                        urlParams = BaseService.GetAuthStringForUrl(AuthManager);
                    }
                    else
                    {
                        urlParams = $"{urlParams}&{BaseService.GetAuthStringForUrl(AuthManager)}";
                    }
                }
                if (!string.IsNullOrEmpty(urlParams))
                {
                    // UriBuilder.Query starts with '?', so Substring(1) strips it before
                    // appending, and a length of 1 means only '?'. Example: an existing ?a=1 plus
                    // urlParams b=2 gives the query a=1&b=2.
                    if (uriBuilder.Query != null && uriBuilder.Query.Length > 1)
                    {
                        uriBuilder.Query = uriBuilder.Query.Substring(1) + $"&{urlParams}";
                    }
                    else
                    {
                        uriBuilder.Query = urlParams;
                    }
                }
                request.Url = uriBuilder.ToString();
                request.Headers = headers;
                // Only the part before '?' is logged, so query values, auth parameters included,
                // stay out of the log.
                Logger.Info(Caller, $"Generated request with url {request.Url.Split('?')[0]} and headers {(request.Headers == null ? "null" : request.Headers.Count.ToString())}");
                return request;
            }
            catch (Exception e)
            {
                Logger.Error(Caller, "Couldn't generate request", e);
                return new UrlRequest();
            }
        }

        private void SetHttpsForDormevelSite(UriBuilder uri)
        {
            if (!UrlUtils.IsDormevelLink(uri.Uri.OriginalString))
            {
                return;
            }

            var isDefaultPort = uri.Uri.IsDefaultPort;
            uri.Scheme = "https";
            uri.Port = isDefaultPort ? -1 : uri.Port;
        }
    }
}
