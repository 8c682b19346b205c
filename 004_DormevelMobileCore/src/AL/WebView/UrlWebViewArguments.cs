/*
 * Carries the options for opening a URL in a web view: extra query parameters, whether auth
 * parameters are added, top-bar display and back-confirmation behaviour.
 */
namespace Dormevel.Mobile.Core.AL.WebView
{
    public struct UrlWebViewArguments
    {
        public string Url { get; }
        public string UrlParams { get; set; }
        public bool AddAuthParam { get; set; }
        public bool ForceShowingTopBar { get; set; } 
        
        public bool ConfirmBackAction { get; set; }
        
        /// <summary>
        /// Defaults: no extra parameters, auth parameters added, top bar not forced, back
        /// confirmation on.
        /// </summary>
        public UrlWebViewArguments(string url)
            : this(url, string.Empty, true, false, true)
        {
        }

        public UrlWebViewArguments(string url, string urlParams, bool addAuthParam, bool forceShowTopBar, bool confirmBackAction)
        {
            Url = url;
            UrlParams = urlParams;
            AddAuthParam = addAuthParam;
            ForceShowingTopBar = forceShowTopBar;
            ConfirmBackAction = confirmBackAction;
        }
    }
}
