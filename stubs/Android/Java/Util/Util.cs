// Stand-in of the Android host (java.util calendar, date, locale, maps) for running the app without a device.
using System;
using System.Collections.Generic;
using System.Globalization;
using Android.Runtime;

namespace Java.Util
{
    public class Date : Java.Lang.Object
    {
        public Date() : this(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()) { }
        public Date(long date) { Time = date; }
        protected Date(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        /// <summary>Milliseconds since 1970-01-01 UTC.</summary>
        public long Time { get; set; }
        public bool After(Date when) => Time > when.Time;
        public bool Before(Date when) => Time < when.Time;
        public int CompareTo(Date other) => Time.CompareTo(other.Time);
        public override bool Equals(object obj) => obj is Date d && d.Time == Time;
        public override int GetHashCode() => Time.GetHashCode();
        /// <summary>
        /// Java's Date.toString writes a zone abbreviation, where zzz here writes an offset such as
        /// +02:00.
        /// </summary>
        public override string ToString() => DateTimeOffset.FromUnixTimeMilliseconds(Time).ToLocalTime().ToString("ddd MMM dd HH:mm:ss zzz yyyy", CultureInfo.InvariantCulture);
    }

    public enum CalendarField
    {
        Era = 0, Year = 1, Month = 2, WeekOfYear = 3, WeekOfMonth = 4, Date = 5, DayOfMonth = 5, DayOfYear = 6, DayOfWeek = 7, DayOfWeekInMonth = 8,
        AmPm = 9, Hour = 10, HourOfDay = 11, Minute = 12, Second = 13, Millisecond = 14, ZoneOffset = 15, DstOffset = 16
    }

    /// <summary>A calendar over local time, months 0-based as in Java.</summary>
    public abstract class Calendar : Java.Lang.Object
    {
        internal DateTime value = DateTime.Now;
        protected Calendar() { }
        protected Calendar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public const int Monday = 2;
        public static Calendar Instance => new GregorianCalendar();
        public static Calendar GetInstance(Locale locale) => new GregorianCalendar();

        public Date Time
        {
            get => new Date(new DateTimeOffset(value).ToUnixTimeMilliseconds());
            set => this.value = DateTimeOffset.FromUnixTimeMilliseconds(value.Time).LocalDateTime;
        }
        public long TimeInMillis { get => Time.Time; set => Time = new Date(value); }
        /// <summary>
        /// This is 1 (Sunday) for every calendar, even one from GetInstance(Locale), where Java
        /// takes the first day of week from the locale.
        /// </summary>
        public int FirstDayOfWeek { get; set; } = 1;

        /// <summary>
        /// Week of year is the ISO week here, not Java's locale-based count, and WeekOfMonth,
        /// DayOfWeekInMonth and the zone offsets give 0.
        /// </summary>
        public int Get(CalendarField field) => field switch
        {
            CalendarField.Era => 1,
            CalendarField.Year => value.Year,
            CalendarField.Month => value.Month - 1,
            CalendarField.Date => value.Day,
            CalendarField.DayOfYear => value.DayOfYear,
            CalendarField.DayOfWeek => (int)value.DayOfWeek + 1,
            CalendarField.WeekOfYear => ISOWeek.GetWeekOfYear(value),
            CalendarField.AmPm => value.Hour < 12 ? 0 : 1,
            CalendarField.Hour => value.Hour % 12,
            CalendarField.HourOfDay => value.Hour,
            CalendarField.Minute => value.Minute,
            CalendarField.Second => value.Second,
            CalendarField.Millisecond => value.Millisecond,
            _ => 0
        };

        /// <summary>
        /// Hour sets the hour of day here, unlike Java's 12-hour field. Setting Month clamps Jan 31
        /// to Feb 28 or 29, where lenient Java rolls on into March.
        /// </summary>
        public void Set(CalendarField field, int v)
        {
            var d = value;
            switch (field)
            {
                case CalendarField.Year: value = d.AddYears(v - d.Year); break;
                case CalendarField.Month: value = d.AddMonths(v - (d.Month - 1)); break;
                case CalendarField.Date: value = d.AddDays(v - d.Day); break;
                case CalendarField.DayOfYear: value = d.AddDays(v - d.DayOfYear); break;
                case CalendarField.DayOfWeek: value = d.AddDays(v - ((int)d.DayOfWeek + 1)); break;
                case CalendarField.HourOfDay: case CalendarField.Hour: value = d.AddHours(v - d.Hour); break;
                case CalendarField.Minute: value = d.AddMinutes(v - d.Minute); break;
                case CalendarField.Second: value = d.AddSeconds(v - d.Second); break;
                case CalendarField.Millisecond: value = d.AddMilliseconds(v - d.Millisecond); break;
            }
        }
        public void Set(int year, int month, int date) { Set(CalendarField.Year, year); Set(CalendarField.Month, month); Set(CalendarField.Date, date); }
        public void Set(int year, int month, int date, int hourOfDay, int minute) { Set(year, month, date); Set(CalendarField.HourOfDay, hourOfDay); Set(CalendarField.Minute, minute); }
        public void Set(int year, int month, int date, int hourOfDay, int minute, int second) { Set(year, month, date, hourOfDay, minute); Set(CalendarField.Second, second); }

        public void Add(CalendarField field, int amount)
        {
            value = field switch
            {
                CalendarField.Year => value.AddYears(amount),
                CalendarField.Month => value.AddMonths(amount),
                CalendarField.Date or CalendarField.DayOfYear or CalendarField.DayOfWeek => value.AddDays(amount),
                CalendarField.WeekOfYear or CalendarField.WeekOfMonth => value.AddDays(7 * amount),
                CalendarField.Hour or CalendarField.HourOfDay => value.AddHours(amount),
                CalendarField.Minute => value.AddMinutes(amount),
                CalendarField.Second => value.AddSeconds(amount),
                CalendarField.Millisecond => value.AddMilliseconds(amount),
                _ => value
            };
        }
        /// <summary>
        /// Only Date has a maximum here; every other field gives 0 instead of Java's real maximum.
        /// </summary>
        public int GetActualMaximum(CalendarField field) => field == CalendarField.Date ? DateTime.DaysInMonth(value.Year, value.Month) : 0;
        public bool After(Java.Lang.Object when) => when is Calendar c && value > c.value;
        public bool Before(Java.Lang.Object when) => when is Calendar c && value < c.value;
        public void Clear() => value = new DateTime(1970, 1, 1);
        public override bool Equals(object obj) => obj is Calendar c && c.value == value;
        public override int GetHashCode() => value.GetHashCode();
    }

    public class GregorianCalendar : Calendar
    {
        public GregorianCalendar() { }
        public GregorianCalendar(int year, int month, int dayOfMonth) { value = new DateTime(year, 1, 1).AddMonths(month).AddDays(dayOfMonth - 1); }
        public GregorianCalendar(int year, int month, int dayOfMonth, int hourOfDay, int minute) : this(year, month, dayOfMonth) { value = value.AddHours(hourOfDay).AddMinutes(minute); }
        public GregorianCalendar(int year, int month, int dayOfMonth, int hourOfDay, int minute, int second) : this(year, month, dayOfMonth, hourOfDay, minute) { value = value.AddSeconds(second); }
        protected GregorianCalendar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }


    public sealed class Locale : Java.Lang.Object
    {
        public Locale(string language) : this(language, "") { }
        /// <summary>
        /// A null part becomes empty here, where Java's Locale constructor throws
        /// NullPointerException.
        /// </summary>
        public Locale(string language, string country) { Language = language?.ToLowerInvariant() ?? ""; Country = country?.ToUpperInvariant() ?? ""; }
        public string Language { get; }
        public string Country { get; }
        public string DisplayLanguage => CultureInfo.GetCultureInfo(Language).EnglishName;
        public string ToLanguageTag() => Country.Length > 0 ? Language + "-" + Country : Language;
        static Locale set;
        /// <summary>The phone's language (the device sets it), else the one of the calling thread's culture.</summary>
        public static void SetDefault(Locale locale) => set = locale;
        public static Locale Default
        {
            get { if (set != null) return set; var c = CultureInfo.CurrentUICulture; var parts = c.Name.Split('-'); return new Locale(parts[0].Length > 0 ? parts[0] : "en", parts.Length > 1 ? parts[^1] : (c.Name.Length == 0 ? "US" : "")); }
        }
        public static Locale English => new Locale("en");
        public static Locale Us => new Locale("en", "US");
        /// <summary>
        /// This also splits on '_' and always reads the second part as the country, so en-Latn-US
        /// gives LATN, unlike Java's forLanguageTag.
        /// </summary>
        public static Locale ForLanguageTag(string tag) { var p = (tag ?? "").Split('-', '_'); return new Locale(p[0], p.Length > 1 ? p[1] : ""); }
        public override string ToString() => Country.Length > 0 ? Language + "_" + Country : Language;
        public override bool Equals(object obj) => obj is Locale l && l.Language == Language && l.Country == Country;
        public override int GetHashCode() => ToString().GetHashCode();
    }

    public class HashMap : Java.Lang.Object
    {
        readonly Dictionary<object, Java.Lang.Object> map = new Dictionary<object, Java.Lang.Object>();
        public HashMap() { }
        public HashMap(System.Collections.IDictionary d) { if (d != null) foreach (System.Collections.DictionaryEntry e in d) map[Key(e.Key)] = Java.Lang.Object.FromValue(e.Value); }
        protected HashMap(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        /// <summary>
        /// Keys match by their string text, not by Java's equals and hashCode. A null key throws
        /// here, though java.util.HashMap allows one.
        /// </summary>
        static object Key(object k) => k is Java.Lang.Object o && !(k is Java.Lang.Number) ? (object)o.ToString() : k?.ToString();
        public virtual bool ContainsKey(Java.Lang.Object key) => map.ContainsKey(Key(key));
        public bool ContainsKey(string key) => map.ContainsKey(key);
        public virtual Java.Lang.Object Get(Java.Lang.Object key) => map.TryGetValue(Key(key), out var v) ? v : null;
        public Java.Lang.Object Get(string key) => map.TryGetValue(key, out var v) ? v : null;
        public virtual Java.Lang.Object Put(Java.Lang.Object key, Java.Lang.Object value) { var k = Key(key); map.TryGetValue(k, out var old); map[k] = value; return old; }
        public Java.Lang.Object Put(string key, Java.Lang.Object value) { map.TryGetValue(key, out var old); map[key] = value; return old; }
        public virtual Java.Lang.Object Remove(Java.Lang.Object key) { var k = Key(key); if (map.Remove(k, out var v)) return v; return null; }
        public virtual int Size() => map.Count;
        public virtual bool IsEmpty => map.Count == 0;
        public virtual void Clear() => map.Clear();
        public ICollection<object> KeySet() => map.Keys;
    }

}

namespace Java.IO
{
    public interface ISerializable : IJavaObject, IDisposable { }

    /// <summary>A path on the host's file system.</summary>
    public class File : Java.Lang.Object, ISerializable
    {
        readonly string path;
        public File(string pathname) { path = pathname ?? throw new ArgumentNullException(nameof(pathname)); }
        public File(string parent, string child) { path = parent == null ? child : System.IO.Path.Combine(parent, child); }
        public File(File parent, string child) : this(parent?.path, child) { }
        protected File(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public static readonly string Separator = System.IO.Path.DirectorySeparatorChar.ToString();
        public string Path => path;
        public string AbsolutePath => System.IO.Path.GetFullPath(path);
        public File AbsoluteFile => new File(AbsolutePath);
        public string CanonicalPath => AbsolutePath;
        public string Name => System.IO.Path.GetFileName(path.TrimEnd('/', '\\'));
        /// <summary>
        /// This is taken from the absolute path, so a bare relative name still has a parent, where
        /// Java's getParent gives null.
        /// </summary>
        public string Parent => System.IO.Path.GetDirectoryName(AbsolutePath);
        public File ParentFile => Parent == null ? null : new File(Parent);
        public bool Exists() => System.IO.File.Exists(path) || System.IO.Directory.Exists(path);
        public bool IsFile => System.IO.File.Exists(path);
        public bool IsDirectory => System.IO.Directory.Exists(path);
        public long Length() => IsFile ? new System.IO.FileInfo(path).Length : 0;
        public long LastModified() => Exists() ? new DateTimeOffset(System.IO.File.GetLastWriteTimeUtc(path)).ToUnixTimeMilliseconds() : 0;
        /// <summary>
        /// Only existence is checked here, not Java's access permissions.
        /// </summary>
        public bool CanRead() => Exists();
        public bool CanWrite() => Exists();
        public bool Delete()
        {
            if (IsFile) { System.IO.File.Delete(path); return true; }
            if (IsDirectory && System.IO.Directory.GetFileSystemEntries(path).Length == 0) { System.IO.Directory.Delete(path); return true; }
            return false;
        }
        /// <summary>
        /// The body is empty, so nothing is deleted at exit, unlike Java.
        /// </summary>
        public void DeleteOnExit() { }
        /// <summary>
        /// CreateDirectory also creates missing parents, where Java's mkdir fails in that case.
        /// </summary>
        public bool Mkdir() { if (Exists()) return false; System.IO.Directory.CreateDirectory(path); return true; }
        public bool Mkdirs() => Mkdir();
        public bool CreateNewFile() { if (Exists()) return false; System.IO.File.WriteAllBytes(path, new byte[0]); return true; }
        public bool RenameTo(File dest) { if (!IsFile) return false; System.IO.File.Move(path, dest.path, true); return true; }
        public string[] List() => IsDirectory ? Array.ConvertAll(System.IO.Directory.GetFileSystemEntries(path), System.IO.Path.GetFileName) : null;
        public File[] ListFiles() => IsDirectory ? Array.ConvertAll(System.IO.Directory.GetFileSystemEntries(path), p => new File(p)) : null;
        public static File CreateTempFile(string prefix, string suffix) => CreateTempFile(prefix, suffix, null);
        public static File CreateTempFile(string prefix, string suffix, File directory)
        {
            var dir = directory?.path ?? System.IO.Path.GetTempPath();
            System.IO.Directory.CreateDirectory(dir);
            var p = System.IO.Path.Combine(dir, prefix + Guid.NewGuid().ToString("N").Substring(0, 12) + (suffix ?? ".tmp"));
            System.IO.File.WriteAllBytes(p, new byte[0]);
            return new File(p);
        }
        public override string ToString() => path;
        /// <summary>
        /// Absolute paths are compared, so the relative and absolute forms of one file are equal,
        /// unlike Java's comparison of pathnames as given.
        /// </summary>
        public override bool Equals(object obj) => obj is File f && f.AbsolutePath == AbsolutePath;
        public override int GetHashCode() => AbsolutePath.GetHashCode();
    }
}

namespace Java.Net
{
    public class URL : Java.Lang.Object
    {
        readonly Uri uri;
        public URL(string spec) { if (!Uri.TryCreate(spec, UriKind.Absolute, out uri)) throw new MalformedURLException("no protocol: " + spec); }
        public string Host => uri.Host;
        public string Path => uri.AbsolutePath;
        public string Protocol => uri.Scheme;
        /// <summary>
        /// Unlike Java, an explicit :80 gives -1 here, and a missing query gives an empty string
        /// instead of null.
        /// </summary>
        public int Port => uri.IsDefaultPort ? -1 : uri.Port;
        public string Query => uri.Query.TrimStart('?');
        public URLConnection OpenConnection() => uri.Scheme == "https" ? new Javax.Net.Ssl.HttpsURLConnection(uri) : new HttpURLConnection(uri);
        public override string ToString() => uri.ToString();
    }

    public class MalformedURLException : Java.IO.IOException { public MalformedURLException(string message) : base(message) { } }

    public abstract class URLConnection : Java.Lang.Object
    {
        protected readonly Uri uri;
        protected URLConnection(Uri uri) { this.uri = uri; }
        public int ConnectTimeout { get; set; }
        public int ReadTimeout { get; set; }
        public abstract void Connect();
    }

    /// <summary>A real HTTP request (HEAD-like GET) made on Connect; ResponseCode is its status.</summary>
    public class HttpURLConnection : URLConnection
    {
        int code = -1;
        internal HttpURLConnection(Uri uri) : base(uri) { }
        public string RequestMethod { get; set; } = "GET";
        public bool InstanceFollowRedirects { get; set; } = true;
        /// <summary>
        /// ConnectTimeout bounds the whole request and ReadTimeout is unused. A timeout of 0 means
        /// 100 seconds here, where Java waits without limit.
        /// </summary>
        public override void Connect()
        {
            if (code >= 0) return;
            if (!Android.Net.ConnectivityManager.ReachesHosts) throw new UnknownHostException("Unable to resolve host \"" + uri.Host + "\"");
            using var handler = new System.Net.Http.HttpClientHandler { AllowAutoRedirect = InstanceFollowRedirects };
            using var client = new System.Net.Http.HttpClient(handler) { Timeout = ConnectTimeout > 0 ? TimeSpan.FromMilliseconds(ConnectTimeout) : TimeSpan.FromSeconds(100) };
            try
            {
                using var req = new System.Net.Http.HttpRequestMessage(new System.Net.Http.HttpMethod(RequestMethod), uri);
                using var resp = client.Send(req, System.Net.Http.HttpCompletionOption.ResponseHeadersRead);
                code = (int)resp.StatusCode;
            }
            catch (System.Net.Http.HttpRequestException e) { throw new Java.IO.IOException(e.Message, e); }
            catch (System.Threading.Tasks.TaskCanceledException e) { throw new SocketTimeoutException(e.Message); }
        }
        public int ResponseCode { get { Connect(); return code; } }
        public void Disconnect() { }
        public const int HttpOk = 200;
    }
}

namespace Javax.Net.Ssl
{
    public interface IHostnameVerifier : IJavaObject, IDisposable { bool Verify(string hostname, ISSLSession session); }
    public interface ISSLSession : IJavaObject, IDisposable { }
    public class HttpsURLConnection : Java.Net.HttpURLConnection
    {
        internal HttpsURLConnection(Uri uri) : base(uri) { }
        public IHostnameVerifier HostnameVerifier { get; set; }
        public static IHostnameVerifier DefaultHostnameVerifier { get; set; }
    }
}

namespace Java.Security
{
    public class KeyStore : Java.Lang.Object
    {
        public static KeyStore GetInstance(string type) => new KeyStore();
        public static string DefaultType => "BKS";
    }
}

namespace Java.Security.Cert
{
    public abstract class Certificate : Java.Lang.Object { }
    public abstract class X509Certificate : Certificate { }
    public class CertificateFactory : Java.Lang.Object { public static CertificateFactory GetInstance(string type) => new CertificateFactory(); }
}
