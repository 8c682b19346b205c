// Stand-in of the Android host (intents and their extras) for running the app without a device.
using System;
using System.Collections.Generic;
using Android.OS;
using Android.Runtime;

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags
    {
        GrantReadUriPermission = 1, GrantWriteUriPermission = 2, FromBackground = 4, DebugLogResolution = 8, ExcludeStoppedPackages = 16,
        IncludeStoppedPackages = 32, GrantPersistableUriPermission = 64, GrantPrefixUriPermission = 128, RequireNonBrowser = 1024, RequireDefault = 512,
        MatchExternal = 2048, LaunchAdjacent = 4096, RetainInRecents = 8192, TaskOnHome = 16384, ClearTask = 32768, NoAnimation = 65536,
        ReorderToFront = 131072, NoUserAction = 262144, PreviousIsTop = 16777216, ExcludeFromRecents = 8388608, BroughtToFront = 4194304,
        ResetTaskIfNeeded = 2097152, LaunchedFromHistory = 1048576, ClearWhenTaskReset = 524288, NewDocument = 524288, ForwardResult = 33554432,
        SingleTop = 536870912, NewTask = 268435456, MultipleTask = 134217728, ClearTop = 67108864, NoHistory = 1073741824,
        ReceiverRegisteredOnly = 1073741824
    }

    public class Intent : Java.Lang.Object, IParcelable
    {
        public const string ActionView = "android.intent.action.VIEW", ActionMain = "android.intent.action.MAIN", ActionDial = "android.intent.action.DIAL",
            ActionSend = "android.intent.action.SEND", ActionSendto = "android.intent.action.SENDTO", ActionEdit = "android.intent.action.EDIT",
            ActionPick = "android.intent.action.PICK", ActionGetContent = "android.intent.action.GET_CONTENT", ActionChooser = "android.intent.action.CHOOSER",
            ActionOpenDocument = "android.intent.action.OPEN_DOCUMENT", ActionCreateDocument = "android.intent.action.CREATE_DOCUMENT",
            ActionLocaleChanged = "android.intent.action.LOCALE_CHANGED", ActionBootCompleted = "android.intent.action.BOOT_COMPLETED",
            ActionCall = "android.intent.action.CALL", ActionInsert = "android.intent.action.INSERT";
        public const string CategoryDefault = "android.intent.category.DEFAULT", CategoryBrowsable = "android.intent.category.BROWSABLE",
            CategoryOpenable = "android.intent.category.OPENABLE", CategoryLauncher = "android.intent.category.LAUNCHER";
        public const string ExtraText = "android.intent.extra.TEXT", ExtraSubject = "android.intent.extra.SUBJECT", ExtraEmail = "android.intent.extra.EMAIL",
            ExtraTitle = "android.intent.extra.TITLE", ExtraMimeTypes = "android.intent.extra.MIME_TYPES", ExtraInitialIntents = "android.intent.extra.INITIAL_INTENTS",
            ExtraAllowMultiple = "android.intent.extra.ALLOW_MULTIPLE", ExtraIntent = "android.intent.extra.INTENT", ExtraStream = "android.intent.extra.STREAM",
            ExtraLocalOnly = "android.intent.extra.LOCAL_ONLY", ExtraPhoneNumber = "android.intent.extra.PHONE_NUMBER";

        Bundle extras;
        readonly List<string> categories = new List<string>();

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        public Intent(Context packageContext, Type type) { SetComponent(new ComponentName(packageContext, type)); }
        public Intent(string action, Android.Net.Uri uri, Context packageContext, Type type) : this(packageContext, type) { Action = action; Data = uri; }
        public Intent(Intent o)
        {
            // A null source gives an empty intent in this stub, unlike Android, where copying from
            // null throws.
            if (o == null) return;
            Action = o.Action; Data = o.Data; Type = o.Type; Flags = o.Flags; Component = o.Component; ClipData = o.ClipData; Package = o.Package;
            categories.AddRange(o.categories);
            if (o.extras != null) extras = new Bundle(o.extras);
        }
        protected Intent(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        public string DataString => Data?.ToString();
        public string Type { get; set; }
        public string Package { get; set; }
        public ActivityFlags Flags { get; set; }
        public ComponentName Component { get; set; }
        public ClipData ClipData { get; set; }
        public ICollection<string> Categories => categories;
        internal Type ComponentType => Component?.Type ?? (Component?.ClassName != null ? Android.App.ActivityHost.FindType(Component.ClassName) : null);

        public Bundle Extras => extras == null ? null : new Bundle(extras);
        Bundle E => extras ??= new Bundle();

        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetData(Android.Net.Uri data) { Data = data; Type = null; return this; }
        public Intent SetType(string type) { Type = type; Data = null; return this; }
        public Intent SetDataAndType(Android.Net.Uri data, string type) { Data = data; Type = type; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        /// <summary>
        /// A category added twice is kept twice in this stub's list, unlike Android, which keeps
        /// categories as a set.
        /// </summary>
        public Intent AddCategory(string category) { categories.Add(category); return this; }
        public bool HasCategory(string category) => categories.Contains(category);
        public Intent SetComponent(ComponentName component) { Component = component; return this; }
        public Intent SetClass(Context packageContext, Type type) => SetComponent(new ComponentName(packageContext, type));
        public Intent SetClassName(string packageName, string className) => SetComponent(new ComponentName(packageName, className));
        public Intent SetClassName(Context packageContext, string className) => SetComponent(new ComponentName(packageContext, className));
        public Intent SetPackage(string packageName) { Package = packageName; return this; }
        /// <summary>
        /// The PackageManager argument is ignored. An intent with an action but no component gets a
        /// made-up component in the package "external", even when no app could take it. Android
        /// instead asks the package manager and gives null when nothing matches.
        /// </summary>
        public ComponentName ResolveActivity(Android.Content.PM.PackageManager pm) => Component ?? (Action != null ? new ComponentName("external", Action) : null);

        public bool HasExtra(string name) => extras != null && extras.ContainsKey(name);
        public Intent RemoveExtra(string name) { extras?.Remove(name); return this; }
        public Intent ReplaceExtras(Bundle b) { extras = b == null ? null : new Bundle(b); return this; }
        public Intent PutExtras(Bundle b) { if (b != null) E.PutAll(b); return this; }
        public Intent PutExtras(Intent src) { if (src?.extras != null) E.PutAll(src.extras); return this; }

        public Intent PutExtra(string name, string value) { E.PutString(name, value); return this; }
        public Intent PutExtra(string name, bool value) { E.PutBoolean(name, value); return this; }
        public Intent PutExtra(string name, int value) { E.PutInt(name, value); return this; }
        public Intent PutExtra(string name, long value) { E.PutLong(name, value); return this; }
        public Intent PutExtra(string name, float value) { E.PutFloat(name, value); return this; }
        public Intent PutExtra(string name, double value) { E.PutDouble(name, value); return this; }
        public Intent PutExtra(string name, short value) { E.PutShort(name, value); return this; }
        public Intent PutExtra(string name, char value) { E.PutChar(name, value); return this; }
        public Intent PutExtra(string name, string[] value) { E.PutStringArray(name, value); return this; }
        public Intent PutExtra(string name, int[] value) { E.PutIntArray(name, value); return this; }
        public Intent PutExtra(string name, long[] value) { E.PutLongArray(name, value); return this; }
        public Intent PutExtra(string name, bool[] value) { E.PutBooleanArray(name, value); return this; }
        public Intent PutExtra(string name, Bundle value) { E.PutBundle(name, value); return this; }
        public Intent PutExtra(string name, IParcelable value) { E.PutParcelable(name, value); return this; }
        public Intent PutExtra(string name, IParcelable[] value) { E.PutParcelableArray(name, value); return this; }
        public Intent PutExtra(string name, Java.IO.ISerializable value) { E.PutSerializable(name, value); return this; }
        public Intent PutExtra(string name, Java.Lang.ICharSequence value) { E.PutCharSequence(name, value); return this; }
        public Intent PutStringArrayListExtra(string name, IList<string> value) { E.PutStringArrayList(name, value); return this; }

        public string GetStringExtra(string name) => extras?.GetString(name);
        public bool GetBooleanExtra(string name, bool defaultValue) => extras == null ? defaultValue : extras.GetBoolean(name, defaultValue);
        public int GetIntExtra(string name, int defaultValue) => extras == null ? defaultValue : extras.GetInt(name, defaultValue);
        public long GetLongExtra(string name, long defaultValue) => extras == null ? defaultValue : extras.GetLong(name, defaultValue);
        public float GetFloatExtra(string name, float defaultValue) => extras == null ? defaultValue : extras.GetFloat(name, defaultValue);
        public double GetDoubleExtra(string name, double defaultValue) => extras == null ? defaultValue : extras.GetDouble(name, defaultValue);
        public string[] GetStringArrayExtra(string name) => extras?.GetStringArray(name);
        public int[] GetIntArrayExtra(string name) => extras?.GetIntArray(name);
        public Bundle GetBundleExtra(string name) => extras?.GetBundle(name);
        public Java.Lang.Object GetParcelableExtra(string name) => extras?.GetParcelable(name);
        public IParcelable[] GetParcelableArrayExtra(string name) => extras?.GetParcelableArray(name);
        public Java.IO.ISerializable GetSerializableExtra(string name) => extras?.GetSerializable(name);
        public string GetCharSequenceExtra(string name) => extras?.GetCharSequence(name);
        public IList<string> GetStringArrayListExtra(string name) => extras?.GetStringArrayList(name);

        public static Intent CreateChooser(Intent target, string title)
        {
            var i = new Intent(ActionChooser);
            i.PutExtra(ExtraIntent, target);
            if (title != null) i.PutExtra(ExtraTitle, title);
            return i;
        }
        public static Intent CreateChooser(Intent target, Java.Lang.ICharSequence title) => CreateChooser(target, title?.ToString());

        /// <summary>
        /// The flags are ignored and the text is never read as an intent: URI. Every string becomes
        /// a VIEW intent with that data, unlike Android, which also parses the intent: scheme and
        /// its #Intent fragment.
        /// </summary>
        public static Intent ParseUri(string uri, IntentUriType flags) => new Intent(ActionView, Android.Net.Uri.Parse(uri));
        /// <summary>
        /// Only the data is written, or an empty string when there is none, unlike Android, which
        /// also encodes action, categories, component and extras in an #Intent fragment.
        /// </summary>
        public string ToUri(IntentUriType flags) => Data?.ToString() ?? "";

        public int DescribeContents() => 0;
        /// <summary>
        /// Nothing is written to the parcel, unlike Android, which writes all fields.
        /// </summary>
        public void WriteToParcel(Parcel dest, ParcelableWriteFlags flags) { }
        public override string ToString() => "Intent { " + (Action != null ? "act=" + Action + " " : "") + (Data != null ? "dat=" + Data + " " : "") + (Component != null ? "cmp=" + Component.FlattenToString() + " " : "") + "}";
    }
}
