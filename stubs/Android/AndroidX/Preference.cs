// Stand-in of the Android host (AndroidX preferences: a settings screen built from its XML, shown as a list the device can tap) for running the app without a device.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace AndroidX.Preference
{
    public static class PreferenceManager
    {
        public static ISharedPreferences GetDefaultSharedPreferences(Context context) => SharedPreferences.Get(Android.App.Application.Package + "_preferences");
    }

    public class Preference : Java.Lang.Object
    {
        string title, summary;
        public Preference(Context context) { Context = context; }
        protected Preference(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Context Context { get; }
        public string Key { get; set; }
        public string Title { get => title; set { title = value; Changed(); } }
        public Java.Lang.ICharSequence TitleFormatted { get => title == null ? null : new Java.Lang.String(title); set => Title = value?.ToString(); }
        public virtual string Summary { get => summary; set { summary = value; Changed(); } }
        public Java.Lang.ICharSequence SummaryFormatted { get => Summary == null ? null : new Java.Lang.String(Summary); set => Summary = value?.ToString(); }
        public bool Visible { get => visible; set { visible = value; Changed(); } }
        bool visible = true;
        public bool Enabled { get; set; } = true;
        public bool Selectable { get; set; } = true;
        public bool Persistent { get; set; } = true;
        public int Order { get; set; }
        public int LayoutResource { get; set; }
        public Intent Intent { get; set; }
        public IOnPreferenceChangeListener OnPreferenceChangeListener { get; set; }
        public IOnPreferenceClickListener OnPreferenceClickListener { get; set; }
        public ISharedPreferences SharedPreferences => PreferenceManager.GetDefaultSharedPreferences(Context);
        internal TextView TitleView, SummaryView;
        internal LinearLayout Row;
        internal virtual void Changed()
        {
            if (TitleView != null) TitleView.Text = title ?? "";
            if (SummaryView != null) SummaryView.Text = Summary ?? "";
            if (Row != null) Row.Visibility = visible ? ViewStates.Visible : ViewStates.Gone;
        }
        public void SetTitle(int resId) => Title = Context.Resources.GetString(resId);
        public void SetSummary(int resId) => Summary = Context.Resources.GetString(resId);
        protected bool CallChangeListener(Java.Lang.Object newValue) => OnPreferenceChangeListener?.OnPreferenceChange(this, newValue) ?? true;
        /// <summary>A tap on the preference's row.</summary>
        public virtual void PerformClick()
        {
            // Selectable is not checked here. AndroidX also returns early for a preference that is
            // not selectable.
            if (!Enabled) return;
            if (OnPreferenceClickListener?.OnPreferenceClick(this) == true) return;
            OnClick();
        }
        protected virtual void OnClick() { if (Intent != null) Context.StartActivity(Intent); }
        public interface IOnPreferenceChangeListener : IJavaObject, IDisposable { bool OnPreferenceChange(Preference preference, Java.Lang.Object newValue); }
        public interface IOnPreferenceClickListener : IJavaObject, IDisposable { bool OnPreferenceClick(Preference preference); }
    }

    public class PreferenceGroup : Preference
    {
        internal readonly List<Preference> Items = new List<Preference>();
        public PreferenceGroup(Context context) : base(context) { }
        public int PreferenceCount => Items.Count;
        public Preference GetPreference(int index) => Items[index];
        public bool AddPreference(Preference preference) { Items.Add(preference); return true; }
        public bool RemovePreference(Preference preference) => Items.Remove(preference);
        /// <summary>
        /// This stub searches only the children, not the group's own key, and a null key matches
        /// the first child that has no key. AndroidX returns the group itself on a matching key and
        /// throws on a null key.
        /// </summary>
        public Preference FindPreference(string key)
        {
            foreach (var p in Items)
            {
                if (p.Key == key) return p;
                if (p is PreferenceGroup g && g.FindPreference(key) is Preference f) return f;
            }
            return null;
        }
        internal IEnumerable<Preference> All() { foreach (var p in Items) { yield return p; if (p is PreferenceGroup g) foreach (var c in g.All()) yield return c; } }
    }
    public class PreferenceScreen : PreferenceGroup { public PreferenceScreen(Context context) : base(context) { } }
    public class PreferenceCategory : PreferenceGroup { public PreferenceCategory(Context context) : base(context) { } }

    public abstract class TwoStatePreference : Preference
    {
        bool isChecked;
        protected TwoStatePreference(Context context) : base(context) { }
        public bool Checked
        {
            get => isChecked;
            set { isChecked = value; if (Persistent && Key != null) SharedPreferences.Edit().PutBoolean(Key, value).Apply(); Changed(); }
        }
        /// <summary>A tap toggles when the change listener accepts it.</summary>
        protected override void OnClick() { var v = !Checked; if (CallChangeListener(new Java.Lang.Boolean(v))) Checked = v; }
        internal CompoundButton Toggle;
        internal override void Changed() { base.Changed(); if (Toggle != null) Toggle.Checked = isChecked; }
    }
    public class SwitchPreference : TwoStatePreference { public SwitchPreference(Context context) : base(context) { } }
    public class SwitchPreferenceCompat : TwoStatePreference { public SwitchPreferenceCompat(Context context) : base(context) { } }
    public class CheckBoxPreference : TwoStatePreference { public CheckBoxPreference(Context context) : base(context) { } }

    public class ListPreference : Preference
    {
        string value;
        public ListPreference(Context context) : base(context) { }
        public string[] Entries { get; private set; } = new string[0];
        public string[] EntryValues { get; private set; } = new string[0];
        public void SetEntries(string[] entries) => Entries = entries ?? new string[0];
        public void SetEntries(Java.Lang.ICharSequence[] entries) => Entries = entries?.Select(e => e?.ToString()).ToArray() ?? new string[0];
        public void SetEntries(int resId) => Entries = Context.Resources.GetStringArray(resId);
        public void SetEntryValues(string[] values) => EntryValues = values ?? new string[0];
        public void SetEntryValues(Java.Lang.ICharSequence[] values) => EntryValues = values?.Select(e => e?.ToString()).ToArray() ?? new string[0];
        public void SetEntryValues(int resId) => EntryValues = Context.Resources.GetStringArray(resId);
        public string Value { get => value; set { this.value = value; if (Persistent && Key != null && value != null) SharedPreferences.Edit().PutString(Key, value).Apply(); Changed(); } }
        public string Entry => FindIndexOfValue(value) is int i && i >= 0 && i < Entries.Length ? Entries[i] : null;
        public int FindIndexOfValue(string v) => Array.IndexOf(EntryValues, v);
        public void SetValueIndex(int index) => Value = EntryValues[index];
        public string DialogTitle { get; set; }
        /// <summary>A tap opens a single-choice dialog of the entries; choosing one sets the value when the change listener accepts it.</summary>
        protected override void OnClick()
        {
            // The dialog stays open after a choice in this stub. AndroidX shows the list through a
            // dialog fragment that closes when an entry is picked.
            new Android.App.AlertDialog.Builder(Context).SetTitle(DialogTitle ?? Title)
                .SetSingleChoiceItems(Entries, FindIndexOfValue(value), (s, e) =>
                {
                    var v = EntryValues[e.Which];
                    if (CallChangeListener(new Java.Lang.String(v))) Value = v;
                })
                .Show();
        }
    }

    /// <summary>Shows the preferences of its screen as rows (title and summary; a tap is the preference's click).</summary>
    public abstract class PreferenceFragmentCompat : AndroidX.Fragment.App.Fragment
    {
        protected PreferenceFragmentCompat() { }
        protected PreferenceFragmentCompat(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public PreferenceScreen PreferenceScreen { get; set; }
        public abstract void OnCreatePreferences(Bundle savedInstanceState, string rootKey);
        public override void OnCreate(Bundle savedInstanceState) { base.OnCreate(savedInstanceState); OnCreatePreferences(savedInstanceState, Arguments?.GetString("androidx.preference.PreferenceFragmentCompat.PREFERENCE_ROOT")); }
        public Preference FindPreference(string key) => PreferenceScreen?.FindPreference(key);
        public Preference FindPreference(Java.Lang.ICharSequence key) => FindPreference(key?.ToString());
        public void AddPreferencesFromResource(int preferencesResId)
        {
            var doc = ResourceTable.LoadXml("xml", preferencesResId);
            PreferenceScreen ??= new PreferenceScreen(Context ?? Android.App.Application.Context);
            foreach (var e in doc.Root.Elements()) PreferenceScreen.AddPreference(Build(e));
        }
        /// <summary>
        /// The key is ignored here. AndroidX roots the screen at the nested PreferenceScreen with
        /// that key when the key is not null.
        /// </summary>
        public void SetPreferencesFromResource(int preferencesResId, string key) { PreferenceScreen = null; AddPreferencesFromResource(preferencesResId); }
        Preference Build(XElement e)
        {
            var ctx = Context ?? Android.App.Application.Context;
            string Get(string n) => ResourceTable.Resolve((string)e.Attribute(ResourceTable.AndroidNs + n) ?? (string)e.Attribute(ResourceTable.AppNs + n));
            var tag = e.Name.LocalName;
            tag = tag.Substring(tag.LastIndexOf('.') + 1);
            Preference p = tag switch
            {
                "PreferenceCategory" => new PreferenceCategory(ctx),
                "PreferenceScreen" => new PreferenceScreen(ctx),
                "SwitchPreference" => new SwitchPreference(ctx),
                "SwitchPreferenceCompat" => new SwitchPreferenceCompat(ctx),
                "CheckBoxPreference" => new CheckBoxPreference(ctx),
                "ListPreference" => new ListPreference(ctx),
                _ => new Preference(ctx)
            };
            // Unlike AndroidX, neither android:defaultValue nor the stored value is read. A
            // two-state preference therefore starts unchecked, and a list preference has no value
            // until one is set.
            p.Key = Get("key");
            p.Title = Get("title");
            p.Summary = Get("summary");
            if (Get("enabled") == "false") p.Enabled = false;
            if (Get("isPreferenceVisible") == "false") p.Visible = false;
            var (lk, ln) = ResourceTable.ParseRef((string)e.Attribute(ResourceTable.AndroidNs + "layout"));
            if (lk != null) p.LayoutResource = ResourceTable.GetId(lk, ln);
            if (p is ListPreference lp)
            {
                var (k1, n1) = ResourceTable.ParseRef((string)e.Attribute(ResourceTable.AndroidNs + "entries"));
                if (k1 != null) lp.SetEntries(ctx.Resources.GetStringArray(ResourceTable.GetId(k1, n1)));
                var (k2, n2) = ResourceTable.ParseRef((string)e.Attribute(ResourceTable.AndroidNs + "entryValues"));
                if (k2 != null) lp.SetEntryValues(ctx.Resources.GetStringArray(ResourceTable.GetId(k2, n2)));
            }
            if (p is PreferenceGroup g) foreach (var c in e.Elements()) g.AddPreference(Build(c));
            return p;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var list = new LinearLayout(Context) { Orientation = Android.Widget.Orientation.Vertical, Id = Android.Resource.Id.List };
            if (PreferenceScreen == null) return list;
            // Rows are laid out flat, so hiding a group hides only its own row and not its
            // children's rows. In AndroidX a hidden group hides everything in it.
            foreach (var p in PreferenceScreen.All())
            {
                var row = new LinearLayout(Context) { Orientation = Android.Widget.Orientation.Vertical, Clickable = !(p is PreferenceGroup) };
                p.Row = row;
                if (p.LayoutResource != 0) { row.AddView(inflater.Inflate(p.LayoutResource, row, false)); p.Changed(); list.AddView(row); continue; } // its own layout in place of title and summary
                p.TitleView = new TextView(Context) { Id = Android.Resource.Id.Title };
                p.SummaryView = new TextView(Context) { Id = Android.Resource.Id.Summary };
                row.AddView(p.TitleView);
                row.AddView(p.SummaryView);
                if (p is TwoStatePreference t) { t.Toggle = new Switch(Context) { Id = Android.Resource.Id.Checkbox }; row.AddView(t.Toggle); }
                if (!(p is PreferenceGroup)) { var pref = p; row.Click += (s, e) => pref.PerformClick(); }
                p.Changed();
                list.AddView(row);
            }
            return list;
        }
        public override void OnDestroyView() { base.OnDestroyView(); if (PreferenceScreen != null) foreach (var p in PreferenceScreen.All()) { p.Row = null; p.TitleView = p.SummaryView = null; if (p is TwoStatePreference t) t.Toggle = null; } }
        /// <summary>
        /// Always null here, unlike AndroidX, which returns the RecyclerView holding the rows once
        /// the view is created.
        /// </summary>
        public AndroidX.RecyclerView.Widget.RecyclerView ListView => null;
        /// <summary>
        /// Ignored in this stub, whereas AndroidX draws the drawable between rows.
        /// </summary>
        public void SetDivider(Android.Graphics.Drawables.Drawable divider) { }
    }
}

namespace Xamarin.Android.Net
{
    /// <summary>The platform HTTP handler: plain .NET HttpClientHandler.</summary>
    public class AndroidClientHandler : System.Net.Http.HttpClientHandler
    {
        public AndroidClientHandler() { }
        /// <summary>
        /// Neither timeout is applied and GetSSLHostnameVerifier is never called in this stub. The
        /// real handler sets the timeouts and the verifier on its connection.
        /// </summary>
        public System.TimeSpan ConnectTimeout { get; set; } = System.TimeSpan.FromSeconds(120);
        public System.TimeSpan ReadTimeout { get; set; } = System.TimeSpan.FromSeconds(24 * 3600);
        protected virtual Javax.Net.Ssl.IHostnameVerifier GetSSLHostnameVerifier(Javax.Net.Ssl.HttpsURLConnection connection) => null;
        /// <summary>Failures come as the platform's Java exceptions: an unknown host as UnknownHostException, others as IOException.</summary>
        protected override async System.Threading.Tasks.Task<System.Net.Http.HttpResponseMessage> SendAsync(System.Net.Http.HttpRequestMessage request, System.Threading.CancellationToken cancellationToken)
        {
            if (!global::Android.Net.ConnectivityManager.ReachesHosts) throw new Java.Net.UnknownHostException("Unable to resolve host \"" + request.RequestUri?.Host + "\"");
            try { return await base.SendAsync(request, cancellationToken); }
            catch (System.Net.Http.HttpRequestException e) when (e.InnerException is System.Net.Sockets.SocketException se && se.SocketErrorCode == System.Net.Sockets.SocketError.HostNotFound)
            { throw new Java.Net.UnknownHostException(e.Message); }
            catch (System.Net.Http.HttpRequestException e) { throw new Java.IO.IOException(e.Message, e); }
        }
    }
}
