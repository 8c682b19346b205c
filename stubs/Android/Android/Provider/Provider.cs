// Stand-in of the Android host (providers: the device calendar kept in the data folder, media store, settings, resource ids of the framework) for running the app without a device.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Android.Content;
using Android.Database;
using Android.Runtime;

namespace Android.Provider
{
    public static class CalendarContract
    {
        public const string Authority = "com.android.calendar";
        public const string AccountTypeLocal = "LOCAL";
        public const string CallerIsSyncadapter = "caller_is_syncadapter";
        public static readonly Android.Net.Uri ContentUri = Android.Net.Uri.Parse("content://" + Authority);
        public static class Calendars
        {
            public static readonly Android.Net.Uri ContentUri = Android.Net.Uri.Parse("content://" + Authority + "/calendars");
            public static class InterfaceConsts
            {
                public const string Id = "_id", AccountName = "account_name", AccountType = "account_type", CalendarAccessLevel = "calendar_access_level",
                    CalendarColor = "calendar_color", CalendarDisplayName = "calendar_displayName", OwnerAccount = "ownerAccount", SyncEvents = "sync_events",
                    Visible = "visible", Name = "name", CalendarTimeZone = "calendar_timezone";
            }
        }
        public static class Events
        {
            public static readonly Android.Net.Uri ContentUri = Android.Net.Uri.Parse("content://" + Authority + "/events");
            public static class InterfaceConsts
            {
                public const string Id = "_id", AllDay = "allDay", CalendarId = "calendar_id", Deleted = "deleted", Description = "description",
                    Dtend = "dtend", Dtstart = "dtstart", EventLocation = "eventLocation", EventTimezone = "eventTimezone", Title = "title",
                    EventEndTimezone = "eventEndTimezone", HasAlarm = "hasAlarm";
            }
        }
    }

    public enum CalendarAccess { AccessNone = 0, AccessFreebusy = 100, AccessRead = 200, AccessRespond = 300, AccessOverride = 400, AccessContributor = 500, AccessEditor = 600, AccessOwner = 700, AccessRoot = 800 }

    public static class MediaStore
    {
        public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE";
        public const string ExtraOutput = "output";
        public static class Images
        {
            public static class Media
            {
                public static readonly Android.Net.Uri ExternalContentUri = Android.Net.Uri.Parse("content://media/external/images/media");
            }
        }
    }

    public static class OpenableColumns
    {
        public const string DisplayName = "_display_name";
        public const string Size = "_size";
    }

    public class Settings : Java.Lang.Object
    {
        public const string ActionAppNotificationSettings = "android.settings.APP_NOTIFICATION_SETTINGS";
        public const string ActionApplicationDetailsSettings = "android.settings.APPLICATION_DETAILS_SETTINGS";
        public const string ActionSettings = "android.settings.SETTINGS";
        public const string ExtraAppPackage = "android.provider.extra.APP_PACKAGE";
        public const string ExtraChannelId = "android.provider.extra.CHANNEL_ID";
        public class Secure : Java.Lang.Object
        {
            public const string AndroidId = "android_id";
            /// <summary>Device values (android_id: a fixed id of the stand-in device, which the device may change).</summary>
            public static readonly Dictionary<string, string> Values = new Dictionary<string, string> { [AndroidId] = "0123456789abcdef" };
            /// <summary>
            /// Ignores the resolver and reads the static Values dictionary, while Android reads the
            /// device's settings provider; an unknown name gives null in both.
            /// </summary>
            public static string GetString(ContentResolver resolver, string name) => Values.TryGetValue(name, out var v) ? v : null;
        }
    }
}

namespace Android.Content
{
    public sealed class ContentValues : Java.Lang.Object
    {
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();
        public ContentValues() { }
        public ContentValues(ContentValues from) { foreach (var kv in from.Values) Values[kv.Key] = kv.Value; }
        public void Put(string key, string value) => Values[key] = value;
        /// <summary>
        /// Integers and booleans are stored as long (true as 1, false as 0) and floats as double,
        /// while Android keeps Integer, Boolean and Float, so GetAsString of true gives "1" here
        /// and "true" in Android.
        /// </summary>
        public void Put(string key, int value) => Values[key] = (long)value;
        public void Put(string key, long value) => Values[key] = value;
        public void Put(string key, bool value) => Values[key] = value ? 1L : 0L;
        public void Put(string key, double value) => Values[key] = value;
        public void Put(string key, float value) => Values[key] = (double)value;
        public void PutNull(string key) => Values[key] = null;
        public bool ContainsKey(string key) => Values.ContainsKey(key);
        public int Size() => Values.Count;
        public string GetAsString(string key) => Values.TryGetValue(key, out var v) ? Convert.ToString(v, CultureInfo.InvariantCulture) : null;
        public void Remove(string key) => Values.Remove(key);
        public void Clear() => Values.Clear();
    }

    public static class ContentUris
    {
        public static Android.Net.Uri WithAppendedId(Android.Net.Uri contentUri, long id) => contentUri.BuildUpon().AppendEncodedPath(id.ToString(CultureInfo.InvariantCulture)).Build();
        /// <summary>
        /// A last segment that is not a number gives -1 here, while Android's parseId throws
        /// NumberFormatException.
        /// </summary>
        public static long ParseId(Android.Net.Uri contentUri) => long.TryParse(contentUri.LastPathSegment, out var id) ? id : -1;
        public static Android.Net.Uri.Builder AppendId(Android.Net.Uri.Builder builder, long id) => builder.AppendEncodedPath(id.ToString(CultureInfo.InvariantCulture));
    }

    /// <summary>Tables behind content:// URIs (content://AUTHORITY/TABLE[/ID]), kept in content.json of the data folder; the device calendar lives here.
    /// A new phone (no such file yet) has its own calendar, "My calendar".</summary>
    public static class ContentStore
    {
        static readonly Dictionary<string, List<Dictionary<string, object>>> tables = new Dictionary<string, List<Dictionary<string, object>>>();
        static long nextId = 1;
        static readonly object gate = new object();
        static string loadedFrom;
        internal static void ResetState() { lock (gate) { tables.Clear(); loadedFrom = null; } }

        /// <summary>The tables of the data folder's content.json (under the gate), read once per folder.</summary>
        static void Load()
        {
            var file = System.IO.Path.Combine(Android.App.Application.DataDirectory, "content.json");
            if (loadedFrom == file) return;
            loadedFrom = file;
            tables.Clear();
            nextId = 1;
            if (!System.IO.File.Exists(file))
            {
                tables["com.android.calendar/calendars"] = new List<Dictionary<string, object>> { new Dictionary<string, object>
                {
                    ["_id"] = nextId++, ["account_name"] = "Phone", ["account_type"] = Android.Provider.CalendarContract.AccountTypeLocal, ["ownerAccount"] = "Phone",
                    ["name"] = "My calendar", ["calendar_displayName"] = "My calendar", ["calendar_color"] = (long)unchecked((int)0xFF3F51B5),
                    ["calendar_access_level"] = (long)Android.Provider.CalendarAccess.AccessOwner, ["visible"] = 1L, ["sync_events"] = 1L,
                } };
                Save();
                return;
            }
            using var doc = System.Text.Json.JsonDocument.Parse(System.IO.File.ReadAllText(file));
            foreach (var t in doc.RootElement.EnumerateObject())
                tables[t.Name] = t.Value.EnumerateArray().Select(r => r.EnumerateObject().ToDictionary(c => c.Name, c => Cell(c.Value))).ToList();
            nextId = tables.Values.SelectMany(t => t).Select(r => Convert.ToInt64(r["_id"], CultureInfo.InvariantCulture)).DefaultIfEmpty(0).Max() + 1;
        }

        static object Cell(System.Text.Json.JsonElement e) => e.ValueKind switch
        {
            System.Text.Json.JsonValueKind.String => e.GetString(),
            System.Text.Json.JsonValueKind.Number => e.TryGetInt64(out var l) ? l : e.GetDouble(),
            _ => null
        };

        static void Save() => System.IO.File.WriteAllText(loadedFrom, System.Text.Json.JsonSerializer.Serialize(tables));

        static (string table, long? id) Target(Android.Net.Uri uri)
        {
            var segs = uri.PathSegments;
            if (uri.Scheme != "content" || segs.Count == 0) return (null, null);
            var table = uri.Authority + "/" + segs[0];
            return (table, segs.Count > 1 && long.TryParse(segs[1], out var id) ? id : (long?)null);
        }

        /// <summary>Rows of a table, e.g. Rows("com.android.calendar/events") (copies).</summary>
        public static IReadOnlyList<IReadOnlyDictionary<string, object>> Rows(string table) { lock (gate) { Load(); return tables.TryGetValue(table, out var t) ? t.Select(r => (IReadOnlyDictionary<string, object>)new Dictionary<string, object>(r)).ToList() : new List<IReadOnlyDictionary<string, object>>(); } }

        internal static Android.Net.Uri Insert(Android.Net.Uri uri, ContentValues values)
        {
            var (table, _) = Target(uri);
            if (table == null) return null;
            lock (gate)
            {
                Load();
                // Inserting into a table that does not exist creates it, while Android's providers
                // reject a URI they do not match.
                if (!tables.TryGetValue(table, out var t)) tables[table] = t = new List<Dictionary<string, object>>();
                var row = new Dictionary<string, object>(values?.Values ?? new Dictionary<string, object>());
                var id = nextId++;
                row["_id"] = id;
                t.Add(row);
                Save();
                return ContentUris.WithAppendedId(Android.Net.Uri.Parse("content://" + table), id);
            }
        }

        static IEnumerable<Dictionary<string, object>> Select(Android.Net.Uri uri, string selection, string[] args)
        {
            var (table, id) = Target(uri);
            if (table == null || !tables.TryGetValue(table, out var t)) return Enumerable.Empty<Dictionary<string, object>>();
            var pred = Where(selection, args);
            return t.Where(r => (id == null || Equals(r["_id"], id.Value)) && pred(r)).ToList();
        }

        internal static int Update(Android.Net.Uri uri, ContentValues values, string selection, string[] args)
        {
            lock (gate)
            {
                Load();
                var rows = Select(uri, selection, args).ToList();
                foreach (var r in rows) foreach (var kv in values.Values) r[kv.Key] = kv.Value;
                Save();
                return rows.Count;
            }
        }

        internal static int Delete(Android.Net.Uri uri, string selection, string[] args)
        {
            lock (gate)
            {
                Load();
                var (table, _) = Target(uri);
                var rows = Select(uri, selection, args).ToList();
                if (table != null && tables.TryGetValue(table, out var t)) foreach (var r in rows) t.Remove(r);
                Save();
                return rows.Count;
            }
        }

        internal static ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] args, string sortOrder)
        {
            lock (gate)
            {
                Load();
                var rows = Select(uri, selection, args).Select(r => new Dictionary<string, object>(r)).ToList();
                if (!string.IsNullOrEmpty(sortOrder))
                {
                    var parts = sortOrder.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    var col = parts[0];
                    bool desc = parts.Length > 1 && parts[1].Equals("DESC", StringComparison.OrdinalIgnoreCase);
                    // Only the first word of sortOrder names a column, and only a second word of
                    // exactly DESC sorts descending, so "a ASC, b DESC" splits into a, "ASC,", b,
                    // DESC and sorts ascending by a alone, while SQLite sorts by each listed term.
                    rows = (desc ? rows.OrderByDescending(r => Val(r, col), Comparer<object>.Create(Compare)) : rows.OrderBy(r => Val(r, col), Comparer<object>.Create(Compare))).ToList();
                }
                // With no projection, the columns are the keys found in the returned rows, so an
                // empty result has no columns and GetColumnIndexOrThrow throws, while an Android
                // cursor still knows the table's columns.
                var cols = projection ?? rows.SelectMany(r => r.Keys).Distinct().ToArray();
                return new RowsCursor(cols, rows);
            }
        }

        static object Val(Dictionary<string, object> r, string c) => r.TryGetValue(c, out var v) ? v : null;
        static int Compare(object a, object b)
        {
            if (a == null || b == null) return a == null ? (b == null ? 0 : -1) : 1;
            if (double.TryParse(Convert.ToString(a, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out var x) &&
                double.TryParse(Convert.ToString(b, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out var y)) return x.CompareTo(y);
            return string.CompareOrdinal(Convert.ToString(a, CultureInfo.InvariantCulture), Convert.ToString(b, CultureInfo.InvariantCulture));
        }

        /// <summary>Selections of the form "col OP ? [AND col OP value]..." with OP one of = != &lt;&gt; &lt; &lt;= &gt; &gt;=.</summary>
        static Func<Dictionary<string, object>, bool> Where(string selection, string[] args)
        {
            if (string.IsNullOrWhiteSpace(selection)) return _ => true;
            int argi = 0;
            var conds = new List<(string col, string op, string value)>();
            foreach (var part in Regex.Split(selection, @"\s+AND\s+", RegexOptions.IgnoreCase))
            {
                var m = Regex.Match(part.Trim(), @"^\(?\s*([\w.]+)\s*(=|==|!=|<>|<=|>=|<|>)\s*(\?|'[^']*'|[-\w.]+)\s*\)?$");
                // Only single comparisons joined by AND are accepted, so OR, IN, LIKE, IS NULL and
                // other SQL throw IllegalArgumentException here, while Android passes the whole
                // selection to SQLite.
                if (!m.Success) throw new Java.Lang.IllegalArgumentException("Unsupported selection: " + part);
                var v = m.Groups[3].Value;
                v = v == "?" ? args[argi++] : v.Trim('\'');
                conds.Add((m.Groups[1].Value, m.Groups[2].Value, v));
            }
            return r => conds.All(c =>
            {
                var cmp = Compare(Val(r, c.col), c.value);
                // A missing or null cell compares below any non-null value, so !=, <>, < and <=
                // hold for it, while in SQL a comparison with NULL is never true.
                return c.op switch { "=" or "==" => cmp == 0, "!=" or "<>" => cmp != 0, "<" => cmp < 0, "<=" => cmp <= 0, ">" => cmp > 0, _ => cmp >= 0 };
            });
        }

        sealed class RowsCursor : Java.Lang.Object, ICursor
        {
            readonly string[] cols;
            readonly List<Dictionary<string, object>> rows;
            int pos = -1;
            public RowsCursor(string[] cols, List<Dictionary<string, object>> rows) { this.cols = cols; this.rows = rows; }
            public int Count => rows.Count;
            public bool MoveToFirst() { pos = 0; return rows.Count > 0; }
            public bool MoveToNext() { if (pos < rows.Count) pos++; return pos < rows.Count; }
            public int GetColumnIndex(string columnName) => Array.IndexOf(cols, columnName);
            public int GetColumnIndexOrThrow(string columnName) { var i = GetColumnIndex(columnName); if (i < 0) throw new Java.Lang.IllegalArgumentException("column '" + columnName + "' does not exist"); return i; }
            object Cell(int i) => i >= 0 && i < cols.Length && pos >= 0 && pos < rows.Count && rows[pos].TryGetValue(cols[i], out var v) ? v : null;
            public string GetString(int columnIndex) => Cell(columnIndex) is object v ? Convert.ToString(v, CultureInfo.InvariantCulture) : null;
            public long GetLong(int columnIndex) => Cell(columnIndex) switch { null => 0, string s => long.TryParse(s, out var l) ? l : 0, var v => Convert.ToInt64(v, CultureInfo.InvariantCulture) };
            public int GetInt(int columnIndex) => (int)GetLong(columnIndex);
            public void Close() => IsClosed = true;
            public bool IsClosed { get; private set; }
        }
    }
}

namespace Android
{
    public sealed partial class Manifest
    {
        public static class Permission
        {
            public const string ReadCalendar = "android.permission.READ_CALENDAR", WriteCalendar = "android.permission.WRITE_CALENDAR",
                ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE", WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE",
                Camera = "android.permission.CAMERA", Internet = "android.permission.INTERNET", GetAccounts = "android.permission.GET_ACCOUNTS",
                PostNotifications = "android.permission.POST_NOTIFICATIONS", AccessNetworkState = "android.permission.ACCESS_NETWORK_STATE";
        }
    }

    /// <summary>Framework resource ids (android:...).</summary>
    public sealed partial class Resource
    {
        public static class Id
        {
            public const int Background = 16908288, Button1 = 16908313, Button2 = 16908314, Button3 = 16908315, Content = 16908290, Empty = 16908292,
                Home = 16908332, Icon = 16908294, List = 16908298, Message = 16908299, Progress = 16908301, Summary = 16908304, Text1 = 16908308,
                Text2 = 16908309, Title = 16908310, Toggle = 16908311, Edit = 16908291, Checkbox = 16908289, Tabs = 16908307, Tabhost = 16908306, Tabcontent = 16908305;
        }
        public static class Layout
        {
            public const int SimpleListItem1 = 17367043, SimpleListItem2 = 17367044, SimpleSpinnerItem = 17367048, SimpleSpinnerDropDownItem = 17367049,
                SimpleListItemSingleChoice = 17367055, SimpleDropDownItem1Line = 17367050, SelectDialogItem = 17367057;
        }
        public static class Animation
        {
            public const int FadeIn = 17432576, FadeOut = 17432577, SlideInLeft = 17432578, SlideOutRight = 17432579, AccelerateInterpolator = 17432581,
                DecelerateInterpolator = 17432582, LinearInterpolator = 17432587, AccelerateDecelerateInterpolator = 17432580;
        }
        public static class Attribute
        {
            public const int SelectableItemBackground = 16843534, SelectableItemBackgroundBorderless = 16843868, WebViewStyle = 16842885,
                ActionBarSize = 16843499, ColorPrimary = 16843827, ColorAccent = 16843829, TextColorPrimary = 16842806, State_checked = 16842912,
                State_pressed = 16842919, State_enabled = 16842910, State_selected = 16842913;
        }
        public static class Color
        {
            public const int Transparent = 17170445, White = 17170443, Black = 17170444, DarkerGray = 17170432;
        }
        public static class Style
        {
            public const int TextAppearance = 16973886, ThemeTranslucentNoTitleBar = 16973840, ThemeDeviceDefaultLightDialog = 16974131;
        }
        public static class Transition
        {
            public const int Move = 17760258, Fade = 17760257, NoTransition = 17760256, Explode = 17760263;
        }
    }
}

namespace Android.Media
{
    public enum RingtoneType { Ringtone = 1, Notification = 2, Alarm = 4, All = 7 }
    public class RingtoneManager : Java.Lang.Object
    {
        public static Android.Net.Uri GetDefaultUri(RingtoneType type) => Android.Net.Uri.Parse("content://settings/system/" + (type == RingtoneType.Notification ? "notification_sound" : type == RingtoneType.Alarm ? "alarm_alert" : "ringtone"));
    }
}
