// Stand-in of the Android host (URIs and the network state the device reports) for running the app without a device.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.Runtime;

namespace Android.Net
{
    public abstract class Uri : Java.Lang.Object, IParcelable, IComparable
    {
        protected Uri() { }
        protected Uri(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public static readonly Uri Empty = new StringUri("");
        public static Uri Parse(string uriString) => new StringUri(uriString ?? throw new Java.Lang.NullPointerException("uriString"));
        public static Uri FromFile(Java.IO.File file) => new StringUri("file://" + file.AbsolutePath);
        public static Uri FromParts(string scheme, string ssp, string fragment) => new StringUri(scheme + ":" + ssp + (fragment != null ? "#" + fragment : ""));
        public static Uri WithAppendedPath(Uri baseUri, string pathSegment) => baseUri.BuildUpon().AppendEncodedPath(pathSegment).Build();
        /// <summary>
        /// For null this returns an empty string, unlike Android, whose Uri.encode returns null.
        /// </summary>
        public static string Encode(string s) => global::System.Uri.EscapeDataString(s ?? "");
        public static string Decode(string s) => s == null ? null : global::System.Uri.UnescapeDataString(s);

        public abstract string Scheme { get; }
        public abstract string Host { get; }
        public abstract string Path { get; }
        public abstract string Query { get; }
        public abstract string Fragment { get; }
        public abstract int Port { get; }
        public abstract string Authority { get; }
        public abstract string SchemeSpecificPart { get; }
        /// <summary>
        /// This gives the decoded path, unlike Android, whose getEncodedPath keeps percent-escapes:
        /// "/a%20b" gives "/a b" here.
        /// </summary>
        public string EncodedPath => Path;
        public string EncodedQuery => Query;
        public bool IsAbsolute => Scheme != null;
        public bool IsRelative => Scheme == null;
        public IList<string> PathSegments => (Path ?? "").Split('/', StringSplitOptions.RemoveEmptyEntries).ToList();
        public string LastPathSegment => PathSegments.LastOrDefault();
        public ICollection<string> QueryParameterNames => QueryPairs().Select(p => p.Key).Distinct().ToList();
        IEnumerable<KeyValuePair<string, string>> QueryPairs() => (Query ?? "").Split('&', StringSplitOptions.RemoveEmptyEntries)
            .Select(p => { int i = p.IndexOf('='); return i < 0 ? new KeyValuePair<string, string>(Decode(p), "") : new KeyValuePair<string, string>(Decode(p.Substring(0, i)), Decode(p.Substring(i + 1).Replace('+', ' '))); });
        public string GetQueryParameter(string key) => QueryPairs().Where(p => p.Key == key).Select(p => p.Value).FirstOrDefault();
        public IList<string> GetQueryParameters(string key) => QueryPairs().Where(p => p.Key == key).Select(p => p.Value).ToList();
        /// <summary>
        /// The check is case-sensitive here, so "FALSE" gives true; Android lowercases the value
        /// first, so "FALSE" gives false there.
        /// </summary>
        public bool GetBooleanQueryParameter(string key, bool defaultValue) { var v = GetQueryParameter(key); return v == null ? defaultValue : v != "false" && v != "0"; }
        public Builder BuildUpon() => new Builder(ToString());
        public int CompareTo(object obj) => string.CompareOrdinal(ToString(), obj?.ToString());
        public int DescribeContents() => 0;
        public void WriteToParcel(Parcel dest, ParcelableWriteFlags flags) => dest.WriteString(ToString());
        public override bool Equals(object obj) => obj is Uri u && u.ToString() == ToString();
        public override int GetHashCode() => ToString().GetHashCode();

        public sealed class Builder : Java.Lang.Object
        {
            string scheme, authority, path = "", query, fragment, opaque;
            public Builder() { }
            internal Builder(string s)
            {
                var u = new StringUri(s);
                scheme = u.Scheme; fragment = u.Fragment;
                if (u.Authority == null && u.Scheme != null) { opaque = u.SchemeSpecificPart; return; }
                authority = u.Authority; path = u.Path ?? ""; query = u.Query;
            }
            public Builder Scheme(string s) { scheme = s; return this; }
            public Builder Authority(string a) { authority = a; return this; }
            public Builder EncodedAuthority(string a) { authority = a; return this; }
            public Builder Path(string p) { path = p; return this; }
            public Builder EncodedPath(string p) { path = p; return this; }
            public Builder AppendPath(string segment) => AppendEncodedPath(Encode(segment));
            public Builder AppendEncodedPath(string segment) { path = path.TrimEnd('/') + "/" + segment.TrimStart('/'); return this; }
            public Builder Query(string q) { query = q; return this; }
            public Builder EncodedQuery(string q) { query = q; return this; }
            public Builder AppendQueryParameter(string key, string value) { var p = Encode(key) + "=" + Encode(value); query = string.IsNullOrEmpty(query) ? p : query + "&" + p; return this; }
            public Builder ClearQuery() { query = null; return this; }
            public Builder Fragment(string f) { fragment = f; return this; }
            public Builder OpaquePart(string o) { opaque = o; return this; }
            public Uri Build()
            {
                if (opaque != null) return new StringUri(scheme + ":" + opaque + (fragment != null ? "#" + fragment : ""));
                var s = (scheme != null ? scheme + ":" : "") + (authority != null ? "//" + authority : "") + path + (query != null ? "?" + query : "") + (fragment != null ? "#" + fragment : "");
                return new StringUri(s);
            }
            public override string ToString() => Build().ToString();
        }

        sealed class StringUri : Uri
        {
            readonly string s;
            public StringUri(string s) { this.s = s; }
            int SchemeEnd() { int c = s.IndexOf(':'); int sl = s.IndexOfAny(new[] { '/', '?', '#' }); return c > 0 && (sl < 0 || c < sl) ? c : -1; }
            public override string Scheme { get { var e = SchemeEnd(); return e < 0 ? null : s.Substring(0, e); } }
            string AfterScheme { get { var e = SchemeEnd(); return s.Substring(e + 1); } }
            string NoFragment { get { var a = AfterScheme; var h = a.IndexOf('#'); return h < 0 ? a : a.Substring(0, h); } }
            public override string SchemeSpecificPart => NoFragment;
            public override string Fragment { get { var h = s.IndexOf('#'); return h < 0 ? null : s.Substring(h + 1); } }
            public override string Authority
            {
                get
                {
                    var a = NoFragment;
                    if (!a.StartsWith("//")) return null;
                    a = a.Substring(2);
                    var end = a.IndexOfAny(new[] { '/', '?' });
                    return end < 0 ? a : a.Substring(0, end);
                }
            }
            public override string Host { get { var a = Authority; if (a == null) return null; var at = a.LastIndexOf('@'); if (at >= 0) a = a.Substring(at + 1); var c = a.LastIndexOf(':'); return c >= 0 ? a.Substring(0, c) : a; } }
            public override int Port { get { var a = Authority; if (a == null) return -1; var c = a.LastIndexOf(':'); return c >= 0 && int.TryParse(a.Substring(c + 1), out var p) ? p : -1; } }
            string Rest { get { var a = NoFragment; if (a.StartsWith("//")) { a = a.Substring(2); var end = a.IndexOfAny(new[] { '/', '?' }); a = end < 0 ? "" : a.Substring(end); } else if (SchemeEnd() >= 0 && !a.StartsWith("/")) return null; return a; } }
            public override string Path { get { var r = Rest; if (r == null) return null; var q = r.IndexOf('?'); return Decode(q < 0 ? r : r.Substring(0, q)); } }
            public override string Query { get { var r = Rest ?? NoFragment; var q = r.IndexOf('?'); return q < 0 ? null : r.Substring(q + 1); } }
            public override string ToString() => s;
        }
    }

    public enum ConnectivityType { Mobile = 0, Wifi = 1, Ethernet = 9, None = -1 }
    public enum TransportType { Cellular = 0, Wifi = 1, Bluetooth = 2, Ethernet = 3, Vpn = 4 }

    public class Network : Java.Lang.Object
    {
        internal Network(TransportType t) { Transport = t; }
        internal TransportType Transport { get; }
        /// <summary>As on Android, two handles of the same network are equal: the device has one network per transport.</summary>
        public override bool Equals(object obj) => obj is Network n && n.Transport == Transport;
        public override int GetHashCode() => (int)Transport;
    }

    public class NetworkCapabilities : Java.Lang.Object
    {
        readonly TransportType transport;
        internal NetworkCapabilities(TransportType t) { transport = t; }
        public bool HasTransport(TransportType transportType) => transport == transportType;
    }

    public class NetworkInfo : Java.Lang.Object
    {
        internal NetworkInfo(ConnectivityType type) { Type = type; }
        /// <summary>
        /// This is fixed at true in this stub, while Android reports the network's real state. An
        /// offline device shows up here only as a null ActiveNetworkInfo.
        /// </summary>
        public bool IsConnected => true;
        public bool IsConnectedOrConnecting => true;
        public bool IsAvailable => true;
        public ConnectivityType Type { get; }
        public string TypeName => Type == ConnectivityType.Wifi ? "WIFI" : Type == ConnectivityType.Ethernet ? "ETHERNET" : "MOBILE";
    }

    public class NetworkRequest : Java.Lang.Object
    {
        internal readonly List<TransportType> Transports = new List<TransportType>();
        public class Builder : Java.Lang.Object
        {
            readonly NetworkRequest r = new NetworkRequest();
            public Builder AddTransportType(TransportType transportType) { r.Transports.Add(transportType); return this; }
            public NetworkRequest Build() => r;
        }
    }

    /// <summary>The network the device has: by default connected over Wi-Fi. The device may change it with SetNetwork.</summary>
    public class ConnectivityManager : Java.Lang.Object
    {
        public const string ConnectivityAction = "android.net.conn.CONNECTIVITY_CHANGE";
        static TransportType? current = TransportType.Wifi;
        static readonly List<(NetworkRequest req, NetworkCallback cb)> callbacks = new List<(NetworkRequest, NetworkCallback)>();
        static bool internet = true;
        internal static void ResetState() { current = TransportType.Wifi; internet = true; lock (callbacks) callbacks.Clear(); }

        /// <summary>Whether hosts answer: there is a network and it reaches the internet.</summary>
        public static bool ReachesHosts => current != null && internet;
        /// <summary>Whether the network reaches the internet; one that does not (a Wi-Fi without internet) still looks connected, so nothing is told.</summary>
        public static void SetInternet(bool reaches) => internet = reaches;

        /// <summary>Sets the network (null: offline) and tells callbacks and CONNECTIVITY_CHANGE receivers.</summary>
        public static void SetNetwork(TransportType? transport)
        {
            var old = current;
            current = transport;
            List<(NetworkRequest req, NetworkCallback cb)> cs; lock (callbacks) cs = callbacks.ToList();
            OnConnectivityThread(() =>
            {
                foreach (var (req, cb) in cs)
                {
                    if (old != null && Matches(req, old.Value)) cb.OnLost(new Network(old.Value));
                    // Only OnLost and OnAvailable are sent in this stub. Android also follows
                    // onAvailable with onCapabilitiesChanged, which no callback receives here.
                    if (transport != null && Matches(req, transport.Value)) cb.OnAvailable(new Network(transport.Value));
                }
            });
            Android.Content.BroadcastHost.SendSystem(new Android.Content.Intent(ConnectivityAction));
        }
        static bool Matches(NetworkRequest r, TransportType t) => r == null || r.Transports.Count == 0 || r.Transports.Contains(t);
        static ConnectivityType TypeOf(TransportType t) => t == TransportType.Wifi ? ConnectivityType.Wifi : t == TransportType.Ethernet ? ConnectivityType.Ethernet : ConnectivityType.Mobile;

        public NetworkInfo ActiveNetworkInfo => current == null ? null : new NetworkInfo(TypeOf(current.Value));
        public Network ActiveNetwork => current == null ? null : new Network(current.Value);
        public Network[] GetAllNetworks() => current == null ? new Network[0] : new[] { new Network(current.Value) };
        /// <summary>
        /// Any non-null handle gets capabilities in this stub, even one for a network that is gone.
        /// Android returns null for a network that is no longer connected.
        /// </summary>
        public NetworkCapabilities GetNetworkCapabilities(Network network) => network == null ? null : new NetworkCapabilities(network.Transport);
        public NetworkInfo GetNetworkInfo(Network network) => network == null ? null : new NetworkInfo(TypeOf(network.Transport));
        public void RegisterNetworkCallback(NetworkRequest request, NetworkCallback networkCallback)
        {
            lock (callbacks) callbacks.Add((request, networkCallback));
            var t = current;
            if (t == null || !Matches(request, t.Value)) return;
            Action send = () => OnConnectivityThread(() => networkCallback.OnAvailable(new Network(t.Value)));
            // the platform answers after a round trip: never before the registering code on the UI thread has run on
            if (Android.OS.Looper.MainLooper.IsCurrentThread) Android.OS.Looper.MainLooper.Post(send); else send();
        }

        /// <summary>Network callbacks run in order on the system's connectivity thread (not the UI thread), a moment after the change, as the platform sends them.</summary>
        static System.Threading.Tasks.Task connectivityThread = System.Threading.Tasks.Task.CompletedTask;
        static void OnConnectivityThread(Action callback)
        {
            lock (callbacks)
                connectivityThread = connectivityThread.ContinueWith(_ =>
                {
                    System.Threading.Thread.Sleep(1); // the system's round trip
                    try { callback(); }
                    catch (Exception e) { Console.Error.WriteLine("[connectivity] " + e); }
                });
        }
        public void RegisterDefaultNetworkCallback(NetworkCallback networkCallback) => RegisterNetworkCallback(null, networkCallback);
        public void UnregisterNetworkCallback(NetworkCallback networkCallback) { lock (callbacks) callbacks.RemoveAll(c => c.cb == networkCallback); }

        public class NetworkCallback : Java.Lang.Object
        {
            public NetworkCallback() { }
            protected NetworkCallback(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
            public virtual void OnAvailable(Network network) { }
            public virtual void OnLost(Network network) { }
            public virtual void OnUnavailable() { }
            public virtual void OnCapabilitiesChanged(Network network, NetworkCapabilities networkCapabilities) { }
        }
    }
}

namespace Android.Net.Wifi
{
    /// <summary>
    /// This stays true whatever ConnectivityManager.SetNetwork has set, including cellular or
    /// offline, while Android reports whether the Wi-Fi radio is on.
    /// </summary>
    public class WifiManager : Java.Lang.Object { public bool IsWifiEnabled => true; }
}

namespace Android.Database
{
    public interface ICursor : IJavaObject, IDisposable
    {
        int Count { get; }
        bool MoveToFirst();
        bool MoveToNext();
        int GetColumnIndex(string columnName);
        int GetColumnIndexOrThrow(string columnName);
        string GetString(int columnIndex);
        long GetLong(int columnIndex);
        int GetInt(int columnIndex);
        void Close();
        bool IsClosed { get; }
    }

    /// <summary>A one-row cursor describing a local file (display name and size), for content URIs of files.</summary>
    public sealed class FileCursor : Java.Lang.Object, ICursor
    {
        readonly string path;
        int pos = -1;
        public FileCursor(string path) { this.path = path; }
        public int Count => 1;
        public bool MoveToFirst() { pos = 0; return true; }
        public bool MoveToNext() { pos++; return pos == 0; }
        public int GetColumnIndex(string columnName) => columnName == Android.Provider.OpenableColumns.DisplayName ? 0 : columnName == Android.Provider.OpenableColumns.Size ? 1 : -1;
        public int GetColumnIndexOrThrow(string columnName) { var i = GetColumnIndex(columnName); if (i < 0) throw new Java.Lang.IllegalArgumentException(columnName); return i; }
        public string GetString(int columnIndex) => columnIndex == 0 ? System.IO.Path.GetFileName(path) : columnIndex == 1 ? new System.IO.FileInfo(path).Length.ToString() : null;
        public long GetLong(int columnIndex) => columnIndex == 1 ? new System.IO.FileInfo(path).Length : 0;
        public int GetInt(int columnIndex) => (int)GetLong(columnIndex);
        public void Close() => IsClosed = true;
        public bool IsClosed { get; private set; }
    }
}
