// Stand-in of the Android host (web view: records the URLs it is asked to load, keeps the HTML of the page shown and reports page events to its client) for running the app without a device.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Webkit
{
    public class WebView : Android.Widget.AbsoluteLayout
    {
        static readonly List<string> loaded = new List<string>();
        readonly List<string> history = new List<string>();
        int index = -1;
        WebViewClient client = new WebViewClient();
        /// <summary>Every URL any web view was asked to load (oldest first).</summary>
        public static IReadOnlyList<string> LoadedUrls { get { lock (loaded) return loaded.ToList(); } }
        internal static void ResetState() { lock (loaded) loaded.Clear(); CookieManager.Instance.RemoveAllCookie(); }

        public WebView(Context context) : base(context) { }
        public WebView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public WebView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected WebView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public WebSettings Settings { get; } = new WebSettings();
        public string Url => index >= 0 ? history[index] : null;
        public string OriginalUrl => Url;
        public string Title { get; private set; }
        public int Progress { get; private set; }
        /// <summary>HTML given to LoadData/LoadDataWithBaseURL.</summary>
        public string LoadedData { get; private set; }
        public WebViewClient WebViewClient => client;
        public void SetWebViewClient(WebViewClient c) => client = c ?? new WebViewClient();

        public virtual void LoadUrl(string url) => Load(url, true);
        public virtual void LoadUrl(string url, IDictionary<string, string> additionalHttpHeaders) => Load(url, true);
        public void PostUrl(string url, byte[] postData) => Load(url, true, postData);
        public void LoadData(string data, string mimeType, string encoding) { LoadedData = data; Load("data:" + mimeType, true, null, data); }
        public void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string historyUrl) { LoadedData = data; Load(baseUrl ?? "about:blank", true, null, data); }

        void Load(string url, bool push, byte[] postData = null, string data = null)
        {
            lock (loaded) loaded.Add(url);
            if (push) { if (index < history.Count - 1) history.RemoveRange(index + 1, history.Count - index - 1); history.Add(url); index = history.Count - 1; }
            Progress = 0;
            document = data;
            void Events()
            {
                client.OnPageStarted(this, url, null);
                // isReload is always false here, even when Reload started the load. Android passes
                // true when the page is being reloaded.
                client.DoUpdateVisitedHistory(this, url, false);
                Progress = 100;
                client.OnPageFinished(this, url);
                var post = AppleIdPage.FormPost(url);
                if (post.HasValue) Load(post.Value.Url, true, post.Value.Form);
            }
            // pages of this machine (the app's server) are fetched, so the app can read them; other hosts are only recorded
            if (System.Uri.TryCreate(url, System.UriKind.Absolute, out var uri) && uri.IsLoopback && uri.Scheme.StartsWith("http"))
                System.Threading.Tasks.Task.Run(async () =>
                {
                    try
                    {
                        using var http = new System.Net.Http.HttpClient();
                        var content = postData == null ? null : new System.Net.Http.ByteArrayContent(postData);
                        content?.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
                        var res = postData == null ? await http.GetAsync(uri) : await http.PostAsync(uri, content);
                        var text = await res.Content.ReadAsStringAsync();
                        document = text.TrimStart().StartsWith("<") ? text : "<html><head></head><body><pre>" + text + "</pre></body></html>";
                    }
                    catch (System.Net.Http.HttpRequestException) { }
                    Looper.MainLooper.Post(Events);
                });
            else Looper.MainLooper.Post(Events);
        }

        string document;
        /// <summary>The HTML of the page shown: the data given, or a page of this machine once fetched (null for pages of other hosts).</summary>
        public string Document => document;

        /// <summary>The page's HTML as a script's string value (JSON-quoted, as the platform gives it) for a script that reads outerHTML; null otherwise.</summary>
        string ScriptValue(string script)
        {
            var doc = document;
            if (doc == null || script?.Contains("outerHTML") != true) return "null";
            var sb = new System.Text.StringBuilder("\"");
            foreach (var c in doc)
                sb.Append(c == '"' ? "\\\"" : c == '\\' ? "\\\\" : c == '\n' ? "\\n" : c == '\r' ? "\\r" : c < ' ' ? "\\u" + ((int)c).ToString("x4") : c.ToString());
            return sb.Append('"').ToString();
        }

        /// <summary>What a tap on a link (or a redirect) does: asks the client, then loads unless it took over.</summary>
        public void Navigate(string url)
        {
            var req = new WebResourceRequest(url);
            if (client.ShouldOverrideUrlLoading(this, req)) return;
            Load(url, true);
        }

        /// <summary>Tells the client that loading failed (the device uses it to show a connection error).</summary>
        public void FailLoad(ClientError error, string description)
        {
            var url = Url;
            client.OnReceivedError(this, new WebResourceRequest(url), new WebResourceError(error, description));
        }

        public bool CanGoBack() => index > 0;
        public bool CanGoForward() => index < history.Count - 1;
        public void GoBack() { if (CanGoBack()) { index--; Load(history[index], false); } }
        public void GoForward() { if (CanGoForward()) { index++; Load(history[index], false); } }
        public void Reload() { if (Url != null) Load(Url, false); }
        /// <summary>
        /// StopLoading does nothing here, so the page events that Load has already queued still
        /// arrive. Android stops the load in progress.
        /// </summary>
        public void StopLoading() { }
        public void ClearView() { }
        public void ClearHistory() { if (index >= 0) { var u = history[index]; history.Clear(); history.Add(u); index = 0; } }
        public void ClearCache(bool includeDiskFiles) { }
        public void ClearFormData() { }
        public void OnPause() { }
        public void OnResume() { }
        public void Destroy() { }
        public WebBackForwardList CopyBackForwardList() => new WebBackForwardList(history.ToList(), index);
        /// <summary>
        /// No script is run: only a script that mentions outerHTML gets an answer, the page's HTML.
        /// Any other script gets the string "null". Android runs the script and returns its JSON
        /// result.
        /// </summary>
        public void EvaluateJavascript(string script, IValueCallback resultCallback) { var value = ScriptValue(script); Looper.MainLooper.Post(() => resultCallback?.OnReceiveValue(new Java.Lang.String(value))); }
        /// <summary>
        /// The object is ignored here, so pages never see it. Android exposes it to page scripts
        /// under the given name.
        /// </summary>
        public void AddJavascriptInterface(Java.Lang.Object @object, string name) { }
        public static void SetWebContentsDebuggingEnabled(bool enabled) { }

        public virtual bool DispatchNestedFling(float velocityX, float velocityY, bool consumed) => false;
        public virtual bool DispatchNestedPreFling(float velocityX, float velocityY) => false;
        public virtual bool DispatchNestedPreScroll(int dx, int dy, int[] consumed, int[] offsetInWindow) => false;
        public virtual bool DispatchNestedScroll(int dxConsumed, int dyConsumed, int dxUnconsumed, int dyUnconsumed, int[] offsetInWindow) => false;
        public virtual bool HasNestedScrollingParent => false;
        public virtual bool StartNestedScroll(ScrollAxis axes) => false;
        public virtual void StopNestedScroll() { }
    }

    public class WebBackForwardList : Java.Lang.Object
    {
        readonly List<string> items; 
        internal WebBackForwardList(List<string> items, int current) { this.items = items; CurrentIndex = current; }
        public int CurrentIndex { get; }
        public int Size => items.Count;
    }

    public enum CacheModes { Default = -1, Normal = 0, CacheElseNetwork = 1, NoCache = 2, CacheOnly = 3 }

    public class WebSettings : Java.Lang.Object
    {
        public bool JavaScriptEnabled { get; set; }
        public bool DomStorageEnabled { get; set; }
        public bool DatabaseEnabled { get; set; }
        public bool LoadWithOverviewMode { get; set; }
        public bool UseWideViewPort { get; set; }
        public bool BuiltInZoomControls { get; set; }
        public bool DisplayZoomControls { get; set; }
        public bool AllowFileAccess { get; set; }
        public bool JavaScriptCanOpenWindowsAutomatically { get; set; }
        public bool SupportMultipleWindows { get; private set; }
        public CacheModes CacheMode { get; set; } = CacheModes.Default;
        public string UserAgentString { get; set; } = "Mozilla/5.0 (Linux; Android 13; Stand-in) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/120.0 Mobile Safari/537.36";
        public int TextZoom { get; set; } = 100;
        public void SetAppCacheEnabled(bool flag) { }
        public void SetAppCacheMaxSize(long appCacheMaxSize) { }
        public void SetAppCachePath(string appCachePath) { }
        public void SetSupportZoom(bool support) { }
        public void SetSupportMultipleWindows(bool support) => SupportMultipleWindows = support;
        public void SetGeolocationEnabled(bool flag) { }
        public static string GetDefaultUserAgent(Context context) => "Mozilla/5.0 (Linux; Android 13; Stand-in)";
    }

    public enum ClientError { Unknown = -1, HostLookup = -2, UnsupportedAuthScheme = -3, Authentication = -4, ProxyAuthentication = -5, Connect = -6, Io = -7, Timeout = -8, RedirectLoop = -9, UnsupportedScheme = -10, FailedSslHandshake = -11, BadUrl = -12, File = -13, FileNotFound = -14, TooManyRequests = -15 }

    public interface IWebResourceRequest : IJavaObject, IDisposable
    {
        Android.Net.Uri Url { get; }
        bool IsForMainFrame { get; }
        bool HasGesture { get; }
        string Method { get; }
        IDictionary<string, string> RequestHeaders { get; }
        bool IsRedirect { get; }
    }
    sealed class WebResourceRequest : Java.Lang.Object, IWebResourceRequest
    {
        public WebResourceRequest(string url) { Url = url == null ? null : Android.Net.Uri.Parse(url); }
        public Android.Net.Uri Url { get; }
        public bool IsForMainFrame => true;
        public bool HasGesture => true;
        /// <summary>
        /// Method is fixed at GET and HasGesture at true here, whatever started the request.
        /// Android reports the real method and whether a user gesture started it.
        /// </summary>
        public string Method => "GET";
        public IDictionary<string, string> RequestHeaders { get; } = new Dictionary<string, string>();
        public bool IsRedirect => false;
    }

    public class WebResourceError : Java.Lang.Object
    {
        internal WebResourceError(ClientError code, string description) { ErrorCode = code; DescriptionFormatted = description == null ? null : new Java.Lang.String(description); }
        public ClientError ErrorCode { get; }
        public Java.Lang.ICharSequence DescriptionFormatted { get; }
        public string Description => DescriptionFormatted?.ToString();
    }


    public class WebViewClient : Java.Lang.Object
    {
        public WebViewClient() { }
        protected WebViewClient(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public virtual bool ShouldOverrideUrlLoading(WebView view, string url) => false;
        public virtual bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request) => ShouldOverrideUrlLoading(view, request?.Url?.ToString());
        public virtual void OnPageStarted(WebView view, string url, Bitmap favicon) { }
        public virtual void OnPageFinished(WebView view, string url) { }
        public virtual void DoUpdateVisitedHistory(WebView view, string url, bool isReload) { }
        public virtual void OnReceivedError(WebView view, [GeneratedEnum] ClientError errorCode, string description, string failingUrl) { }
        public virtual void OnReceivedError(WebView view, IWebResourceRequest request, WebResourceError error) { if (request?.IsForMainFrame ?? true) OnReceivedError(view, error.ErrorCode, error.Description, request?.Url?.ToString()); }
        public virtual void OnLoadResource(WebView view, string url) { }
    }


    public interface IValueCallback : IJavaObject, IDisposable { void OnReceiveValue(Java.Lang.Object value); }

    /// <summary>Cookies per host, kept in memory.</summary>
    public class CookieManager : Java.Lang.Object
    {
        readonly Dictionary<string, List<string>> cookies = new Dictionary<string, List<string>>();
        public static CookieManager Instance { get; } = new CookieManager();
        /// <summary>
        /// Both accept settings are ignored here, so cookies are always stored. Android refuses
        /// them when acceptance is turned off.
        /// </summary>
        public void SetAcceptCookie(bool accept) { }
        public void SetAcceptThirdPartyCookies(WebView webview, bool accept) { }
        /// <summary>
        /// Cookies are kept by host alone. Path, domain and expiry attributes are ignored here.
        /// Setting a cookie with the same name again adds a second entry, where Android replaces
        /// the cookie that matches by name, domain and path.
        /// </summary>
        public void SetCookie(string url, string value) { var h = Host(url); lock (cookies) { if (!cookies.TryGetValue(h, out var l)) cookies[h] = l = new List<string>(); l.Add(value); } }
        public string GetCookie(string url) { lock (cookies) return cookies.TryGetValue(Host(url), out var l) ? string.Join("; ", l.Select(c => c.Split(';')[0])) : null; }
        public void RemoveAllCookies(IValueCallback callback) { lock (cookies) cookies.Clear(); if (callback != null) Looper.MainLooper.Post(() => callback.OnReceiveValue(new Java.Lang.Boolean(true))); }
        public void RemoveAllCookie() { lock (cookies) cookies.Clear(); }
        public void RemoveSessionCookies(IValueCallback callback) => RemoveAllCookies(callback);
        public void Flush() { }
        public bool HasCookies => cookies.Count > 0;
        static string Host(string url) => Android.Net.Uri.Parse(url ?? "").Host ?? url ?? "";
    }

    public class MimeTypeMap : Java.Lang.Object
    {
        /// <summary>
        /// Only the extensions in this table are known here, while Android's map covers many more
        /// types.
        /// </summary>
        static readonly Dictionary<string, string> types = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["jpg"] = "image/jpeg", ["jpeg"] = "image/jpeg", ["png"] = "image/png", ["gif"] = "image/gif", ["webp"] = "image/webp", ["bmp"] = "image/bmp",
            ["heic"] = "image/heic", ["pdf"] = "application/pdf", ["doc"] = "application/msword", ["docx"] = "application/vnd.openxmlformats-officedocument.wordprocessingml.document",
            ["xls"] = "application/vnd.ms-excel", ["xlsx"] = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", ["txt"] = "text/plain",
            ["html"] = "text/html", ["htm"] = "text/html", ["json"] = "application/json", ["zip"] = "application/zip", ["mp4"] = "video/mp4", ["mov"] = "video/quicktime",
            ["csv"] = "text/csv", ["rtf"] = "application/rtf", ["ppt"] = "application/vnd.ms-powerpoint", ["pptx"] = "application/vnd.openxmlformats-officedocument.presentationml.presentation",
        };
        public static MimeTypeMap Singleton { get; } = new MimeTypeMap();
        public string GetMimeTypeFromExtension(string extension) => extension != null && types.TryGetValue(extension.TrimStart('.'), out var t) ? t : null;
        public string GetExtensionFromMimeType(string mimeType) => types.FirstOrDefault(kv => kv.Value == mimeType).Key;
        public bool HasExtension(string extension) => GetMimeTypeFromExtension(extension) != null;
        public bool HasMimeType(string mimeType) => GetExtensionFromMimeType(mimeType) != null;
        public static string GetFileExtensionFromUrl(string url)
        {
            if (string.IsNullOrEmpty(url)) return "";
            var s = url.Split('#')[0].Split('?')[0];
            var name = s.Substring(s.LastIndexOf('/') + 1);
            int dot = name.LastIndexOf('.');
            return dot >= 0 ? name.Substring(dot + 1) : "";
        }
    }
}

namespace Android.Widget
{
    public class AbsoluteLayout : ViewGroup
    {
        public AbsoluteLayout(Context context) : base(context) { }
        public AbsoluteLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AbsoluteLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
