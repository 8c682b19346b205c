// The device: does the Android host's part for the app on the stand-in of stubs/Android — starts the app, shows its screen and taps, types, answers and goes back as a user would.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using Android.App;
using Android.App.Job;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Google.Android.Material.Snackbar;
using Google.Android.Material.Tabs;
using Google.Android.Material.TextField;
using Android.Runtime;
using Fragment = AndroidX.Fragment.App.Fragment;
using FragmentActivity = AndroidX.Fragment.App.FragmentActivity;
using NavigationBarView = Google.Android.Material.Navigation.NavigationBarView;
using PopupMenu = AndroidX.AppCompat.Widget.PopupMenu;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;
using ViewPager = AndroidX.ViewPager.Widget.ViewPager;
using WebView = Android.Webkit.WebView;

namespace AndroidDevice
{
    /// <summary>One phone running the app (one per process: the host stand-in is static). Each action runs on the UI thread and returns once the app has settled.</summary>
    public partial class Device
    {
        public const string AppAssembly = "Dormevel.Mobile.Droid", ApiHostVariable = "DORMEVEL_API_HOST";
        readonly List<Exception> errors = new List<Exception>();
        static Device running;
        Thread ui;
        int toastMark, errorMark, intentMark;

        /// <summary>Longest wait for the app to settle after an action, and how long it must stay quiet.</summary>
        public int TimeoutMillis { get; set; } = 15000;
        public int QuietMillis { get; set; } = 300;
        /// <summary>How long the app must stay quiet after its launch: a launch screen may wait a moment (a timer the device does not see) before it moves on.</summary>
        public int StartQuietMillis { get; set; } = 1500;
        public string DataDirectory { get; private set; }
        public Application App { get; private set; }
        /// <summary>Exceptions thrown on the UI thread (the app would have crashed there).</summary>
        public IReadOnlyList<Exception> Errors { get { lock (errors) return errors.ToList(); } }

        /// <summary>Points the app at the server (apiHost, else DORMEVEL_API_HOST), sets the data folder (fresh when null), creates the app's [Application], calls OnCreate and starts its MainLauncher activity.</summary>
        public void Start(string apiHost, string dataDir = null)
        {
            apiHost ??= System.Environment.GetEnvironmentVariable(ApiHostVariable);
            if (string.IsNullOrEmpty(apiHost)) throw new ArgumentException("the server's base URL is needed (argument or " + ApiHostVariable + ")");
            if (Interlocked.CompareExchange(ref running, this, null) != null) throw new InvalidOperationException("a device is already running in this process");
            System.Environment.SetEnvironmentVariable(ApiHostVariable, apiHost.TrimEnd('/'));
            DataDirectory = dataDir ?? Path.Combine(Path.GetTempPath(), "android-device-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataDirectory);
            Application.DataDirectory = DataDirectory;
            // SpecialFolder.Personal is the app's files folder on Android; on Linux it is the XDG documents folder, so point that there
            var config = Directory.CreateDirectory(Path.Combine(DataDirectory, ".config")).FullName;
            File.WriteAllText(Path.Combine(config, "user-dirs.dirs"), "XDG_DOCUMENTS_DIR=\"" + Directory.CreateDirectory(Path.Combine(DataDirectory, "files")).FullName + "\"\n");
            System.Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
            Application.ResourcesDirectory = Path.Combine(AppContext.BaseDirectory, "Resources");
            Assembly app;
            try { app = Assembly.Load(AppAssembly); }
            catch (FileNotFoundException) { app = Assembly.LoadFrom(Path.Combine(AppContext.BaseDirectory, AppAssembly + ".dll")); }
            Application.ResourceClass = app.GetType(AppAssembly + ".Resource", true);
            HttpWatch.Install();
            Looper.UnhandledException += OnError;
            ui = new Thread(Looper.MainLooper.Loop) { IsBackground = true, Name = "UI" };
            ui.Start();
            Act(() => App = ActivityHost.Launch(app));
            Settle(StartQuietMillis);
        }

        void OnError(Exception e) { lock (errors) errors.Add(e); Console.Error.WriteLine("[app] " + e); }

        /// <summary>Taps the on-screen view with this id name (id@n: its n-th copy from 0, "text": the view showing the text); else the popup menu, toolbar or options menu item with it (android:home: the toolbar's up button).</summary>
        public void Tap(string id) => Act(() =>
        {
            var v = Find(id, false);
            if (v != null)
            {
                if (!v.Enabled) throw new DeviceException(id + " is disabled");
                for (var x = v; x != null && !x.PerformClick(); x = x.Parent as View) { } // a tap a view does not take goes to its parent
                return;
            }
            if (Address(id).Copy > 0 || IsText(id)) Find(id, true); // throws: not on screen
            int n = IdOf(id);
            if (PopupMenu.Current?.Menu.FindItem(n) != null) { PopupMenu.Current.PerformItem(n); return; }
            var bar = Views(Roots()).OfType<Toolbar>().FirstOrDefault(t => t.IsOnScreen && (t.Menu?.FindItem(n) != null || n == Android.Resource.Id.Home));
            if (bar != null) { if (n == Android.Resource.Id.Home) bar.PerformNavigationClick(); else bar.PerformMenuItem(n); return; }
            var a = ActivityHost.Current;
            var item = a?.OptionsMenu?.FindItem(n);
            if (item == null || !item.IsVisible) Find(id, true); // throws: not on screen
            a.PerformOptionsItemSelected(item);
        });

        /// <summary>Types text into the edit text with this id name (or the one inside it; "hint": the field showing the hint), replacing what it held.</summary>
        public void Type(string id, string text) => Act(() =>
        {
            var v = Find(id, true);
            var e = v as EditText ?? Views(new[] { v }).OfType<EditText>().FirstOrDefault(x => x.IsOnScreen) ?? throw new DeviceException(id + " takes no text");
            if (!e.Enabled) throw new DeviceException(id + " is disabled");
            e.RequestFocus();
            e.Text = text;
        });

        /// <summary>Taps item N (from 0) of a RecyclerView/ListView or preference list, selects it in a Spinner, tab layout, bottom bar or pager; a list made in code without an id is named by the view that holds it.</summary>
        public void TapItem(string listId, int n) => Act(() =>
        {
            var v = Find(listId, true);
            if (v is ViewGroup && !(v is RecyclerView || v is AbsListView || v is AbsSpinner || v is TabLayout || v is NavigationBarView || v is ViewPager || v.Id == Android.Resource.Id.List))
                v = Views(new[] { v }).FirstOrDefault(x => x.IsOnScreen && x != v && (x is RecyclerView || x is AbsListView)) ?? v;
            void Range(int count) { if (n < 0 || n >= count) throw new DeviceException(listId + " has " + count + " item(s)"); }
            switch (v)
            {
                case RecyclerView r:
                    Range(r.ViewHolders.Count);
                    var iv = r.FindViewHolderForAdapterPosition(n).ItemView;
                    if (!iv.PerformClick() && !(Views(new[] { iv }).FirstOrDefault(x => x.HasOnClickListeners && x.IsOnScreen)?.PerformClick() ?? false))
                        throw new DeviceException("item " + n + " of " + listId + " takes no tap");
                    break;
                case AbsListView l: Range(l.ChildCount); l.TapItem(n); break;
                case AbsSpinner s: Range(s.Count); s.SetSelection(n); break;
                case TabLayout t: Range(t.TabCount); t.GetTabAt(n).Select(); break;
                case NavigationBarView b: Range(b.Menu.Size()); b.SelectedItemId = b.Menu.GetItem(n).ItemId; break;
                case ViewPager p: Range(p.Adapter?.Count ?? 0); p.CurrentItem = n; break;
                case ViewGroup g when g.Id == Android.Resource.Id.List: Range(g.ChildCount); g.GetChildAt(n).PerformClick(); break; // a preference screen's rows
                default: throw new DeviceException(listId + " is not a list");
            }
        });

        /// <summary>Swipes item N (from 0) of a RecyclerView to the left, as a finger does to bring out the actions under the row (answer one by its text).</summary>
        public void Swipe(string listId, int n) => Act(() =>
        {
            var r = Find(listId, true) as RecyclerView ?? throw new DeviceException(listId + " is not a list");
            if (n < 0 || n >= r.ViewHolders.Count) throw new DeviceException(listId + " has " + r.ViewHolders.Count + " item(s)");
            if (!TouchHelpers(r).ToList().Any(h => h.Swipe(n, ItemTouchHelper.Left))) throw new DeviceException("item " + n + " of " + listId + " takes no swipe");
        });

        /// <summary>Presses the view (forms as in Tap) and holds: its long-click handler, else its parent's.</summary>
        public void LongTap(string id) => Act(() =>
        {
            var v = Find(id, true);
            if (!v.Enabled) throw new DeviceException(id + " is disabled");
            for (var x = v; !x.PerformLongClick(); x = x.Parent as View ?? throw new DeviceException(id + " takes no long press")) { }
        });

        /// <summary>Pulls a list (or its SwipeRefreshLayout) down from its top: the layout around it starts its refresh.</summary>
        public void Pull(string id) => Act(() =>
        {
            var v = Find(id, true);
            while (v is not AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout) v = v.Parent as View ?? throw new DeviceException(id + " is not in a pull-to-refresh layout");
            var layout = (AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout)v;
            if (!layout.Enabled || layout.Refreshing) throw new DeviceException(id + (layout.Refreshing ? " is refreshing already" : " takes no pull (disabled)"));
            layout.Pull();
        });

        /// <summary>Taps days of a calendar (the library's MaterialCalendarView) in turn: the calendar selects each by its mode and tells the listeners the app set.</summary>
        public void TapDays(string calendarId, params DateTime[] days)
        {
            foreach (var day in days)
                Act(() =>
                {
                    var v = Find(calendarId, true);
                    if (!CalendarLibrary.IsCalendar(v)) throw new DeviceException(calendarId + " is not a calendar");
                    CalendarLibrary.TapDay(v, day);
                });
        }

        /// <summary>Answers as the other app would the request it waits on (camera, photo library, file chooser): the file of this machine
        /// given (the camera writes it where the app asked), or "cancel".</summary>
        public void Choose(string file) => Act(() =>
        {
            var request = ActivityHost.PendingExternal ?? throw new DeviceException("no other app waits for an answer");
            if (string.Equals(file, "cancel", StringComparison.OrdinalIgnoreCase)) { ActivityHost.AnswerExternal(Result.Canceled); return; }
            if (!File.Exists(file)) throw new DeviceException("no file " + file);
            var inner = request.GetParcelableExtra(Intent.ExtraIntent) as Intent;
            if ((request.GetParcelableExtra(Android.Provider.MediaStore.ExtraOutput) ?? inner?.GetParcelableExtra(Android.Provider.MediaStore.ExtraOutput)) is Android.Net.Uri output)
            {
                using (var o = Application.Context.ContentResolver.OpenOutputStream(output)) o.Write(File.ReadAllBytes(file));
                ActivityHost.AnswerExternal(Result.Ok);
            }
            else ActivityHost.AnswerExternal(Result.Ok, new Intent().SetData(Android.Net.Uri.FromFile(new Java.IO.File(Path.GetFullPath(file)))));
        });

        static IEnumerable<ItemTouchHelper> TouchHelpers(RecyclerView r) => Enumerable.Range(0, r.ItemDecorationCount).Select(r.GetItemDecorationAt).OfType<ItemTouchHelper>();

        static IEnumerable<ItemTouchHelper> SwipedRows() => Views(Roots()).OfType<RecyclerView>().Where(r => r.IsOnScreen).SelectMany(TouchHelpers).Where(h => h.SwipedCanvas != null).ToList();

        /// <summary>Answers the open dialog: a button by kind (positive/negative/neutral) or text, a list item or button view by text, or "cancel"; else an item of the open popup menu, the snackbar's action or an action of a swiped row.</summary>
        public void Answer(string button) => Act(() =>
        {
            bool Is(string s) => string.Equals(s?.Trim(), button.Trim(), StringComparison.OrdinalIgnoreCase);
            var d = DialogHost.Current;
            if (d != null)
            {
                if (Enum.TryParse(button, true, out DialogButtonType kind) && d.ButtonTexts.ContainsKey(kind)) { d.PerformButton(kind); return; }
                var b = d.ButtonTexts.FirstOrDefault(x => Is(x.Value));
                if (b.Value != null) { d.PerformButton(b.Key); return; }
                int i = d.Items?.ToList().FindIndex(Is) ?? -1;
                if (i >= 0) { d.PerformItem(i); return; }
                foreach (var l in Views(new[] { d.Window.DecorView }).OfType<AbsListView>().Where(x => x.IsOnScreen).ToList()) // a list view of its own
                    for (var n = 0; n < l.ChildCount; n++)
                        if (Views(new[] { l.GetChildAt(n) }).OfType<TextView>().Any(t => Is(t.Text)) && l.TapItem(n)) return;
                var tv = Views(new[] { d.Window.DecorView }).OfType<TextView>().FirstOrDefault(t => t.IsOnScreen && t.Enabled && Is(t.Text) && (t.HasOnClickListeners || t is Button));
                if (tv != null) { tv.PerformClick(); return; }
                if (Is("cancel")) { d.Cancel(); return; }
                throw new DeviceException("the dialog has no button " + button);
            }
            var pm = PopupMenu.Current;
            var item = pm == null ? null : Enumerable.Range(0, pm.Menu.Size()).Select(pm.Menu.GetItem).FirstOrDefault(m => m.IsVisible && Is(m.TitleFormatted?.ToString()));
            if (item != null) { pm.PerformItem(item.ItemId); return; }
            var sb = ShownSnackbar();
            if (sb != null && Is(sb.ActionText)) { sb.PerformAction(); return; }
            if (SwipedRows().Any(h => h.TapSwipedAction(button))) return;
            throw new DeviceException("no dialog, popup menu, snackbar or swiped row action " + button);
        });

        /// <summary>The back key: leaves another app that waits to answer the app (a cancelled result), closes the dialog or popup, else the activity's OnBackPressed.</summary>
        public void Back() => Act(() =>
        {
            if (ActivityHost.PendingExternal != null) ActivityHost.AnswerExternal(Result.Canceled);
            else if (DialogHost.Current is Dialog d) d.OnBackPressed();
            else if (PopupMenu.Current is PopupMenu pm) pm.Dismiss();
            else if (PopupWindow.Current is PopupWindow pw) pw.Dismiss();
            else ActivityHost.Current?.OnBackPressed();
        });

        /// <summary>The home key: the app goes to the background (its activities are stopped, not finished).</summary>
        public void Home() => Act(ActivityHost.Home);

        /// <summary>Back to the app from the launcher or recent apps: its top activity is started and resumed again.</summary>
        public void ReturnToApp() => Act(ActivityHost.ReturnToApp);

        /// <summary>Runs the scheduled jobs and alarms that are due (all of them when all is true); returns how many ran.</summary>
        public int RunJobs(bool all = false) { int n = 0; Act(() => n = JobScheduler.RunDue(all) + AlarmManager.RunDue(all)); return n; }

        /// <summary>Taps notification N (from 0, oldest first) in the tray.</summary>
        public void OpenNotification(int n) => Act(() =>
        {
            var p = NotificationManager.Posted;
            if (n < 0 || n >= p.Count) throw new DeviceException("there are " + p.Count + " notification(s)");
            p[n].Tap();
        });

        /// <summary>Finishes the activities and stops the UI thread.</summary>
        public void Quit()
        {
            if (ui == null) return;
            Act(() => { foreach (var a in ActivityHost.Stack.Reverse()) a.Finish(); });
            Looper.MainLooper.Quit();
            ui.Join(5000);
            Looper.UnhandledException -= OnError;
            ui = null;
            running = null;
        }

        /// <summary>The on-screen view with this id name (as in @+id/name, or android:name; name@n: its n-th copy on screen from 0; "text": the view showing the text, a field its hint), or null.</summary>
        public View Find(string id) => Ui(() => Find(id, false));

        View Find(string id, bool required)
        {
            var (name, copy) = Address(id);
            var text = IsText(name) ? name.Substring(1, name.Length - 2) : null;
            bool Shows(string s) => string.Equals(s?.Trim(), text.Trim(), StringComparison.OrdinalIgnoreCase);
            int n = text == null ? IdOf(name) : 0;
            var all = Views(Roots()).Where(v => text == null ? v.Id == n : v is TextView t && (Shows(t.Text) || t is EditText && Shows(t.Hint))).ToList();
            var shown = all.Where(x => x.IsOnScreen).ToList();
            var v = copy < shown.Count ? shown[copy] : null;
            if (v == null && required)
                throw new DeviceException(shown.Count > 0 ? name + " has " + shown.Count + " cop" + (shown.Count == 1 ? "y" : "ies") + " on screen (from @0)" : all.Count > 0 ? id + " is not on screen" : "no view " + id + " on screen");
            return v;
        }

        static bool IsText(string id) => id.Length >= 2 && id[0] == '"' && id[^1] == '"';

        /// <summary>name@n: the name and the copy (0 without a suffix).</summary>
        static (string Name, int Copy) Address(string id)
        {
            var at = id.LastIndexOf('@');
            return at > 0 && int.TryParse(id.Substring(at + 1), out var n) && n >= 0 ? (id.Substring(0, at), n) : (id, 0);
        }

        static int IdOf(string id)
        {
            var name = Address(id).Name.TrimStart('#');
            var n = IsText(name) ? 0 : ResourceTable.GetId("id", name);
            return n != 0 ? n : throw new DeviceException("no id named " + id);
        }

        /// <summary>The snackbar while the screen it was made on is up.</summary>
        static Snackbar ShownSnackbar() => Snackbar.Current is Snackbar s && s.View.IsOnScreen && s.View.RootView == ActivityHost.Current?.Window.DecorView ? s : null;

        /// <summary>What a user sees: activity stack, fragments, views (id name, text, state), the open dialog, popups, snackbar, and toasts, errors and outside intents since the last action.</summary>
        public string Screen() => Ui(() =>
        {
            var sb = new StringBuilder();
            var stack = ActivityHost.Stack;
            var top = stack.LastOrDefault();
            sb.Append("activity: ").AppendLine(top == null ? "(none: the app is closed)" : top.GetType().Name + (stack.Count > 1 ? "   (stack: " + string.Join(" > ", stack.Select(a => a.GetType().Name)) + ")" : ""));
            if (top is FragmentActivity fa)
            {
                var fs = new StringBuilder();
                void Frags(IEnumerable<Fragment> list, int depth)
                {
                    foreach (var f in list)
                    {
                        fs.Append(' ', 2 * depth + 2).Append(f.GetType().Name).Append(f.Id != 0 ? " #" + ResourceTable.IdName(f.Id) : "")
                          .AppendLine(f.IsHidden ? " (hidden)" : f.View != null && !f.View.IsOnScreen ? " (off screen)" : "");
                        Frags(f.ChildFragmentManager.Fragments, depth + 1);
                    }
                }
                Frags(fa.SupportFragmentManager.Fragments, 0);
                if (fs.Length > 0) sb.AppendLine("fragments:").Append(fs);
            }
            if (top != null)
            {
                if (!string.IsNullOrEmpty(top.Title)) sb.Append("title: ").AppendLine(top.Title);
                var menu = top.OptionsMenu;
                var items = menu == null ? new List<IMenuItem>() : Enumerable.Range(0, menu.Size()).Select(menu.GetItem).Where(m => m.IsVisible).ToList();
                if (items.Count > 0) sb.Append("menu: ").AppendLine(string.Join(", ", items.Select(MenuText)));
                sb.AppendLine("views:");
                Tree(sb, top.Window.DecorView, 1, new Dictionary<int, int>());
            }
            var d = DialogHost.Current;
            if (d != null)
            {
                sb.Append("dialog: ").Append((d.GetType().IsPublic || d.GetType().IsNestedPublic ? d.GetType() : d.GetType().BaseType).Name).AppendLine(d.Title != null ? " \"" + d.Title + "\"" : "");
                if (d.Message != null) sb.Append("  message: ").AppendLine(d.Message);
                if (d.ButtonTexts.Count > 0) sb.Append("  buttons: ").AppendLine(string.Join(", ", d.ButtonTexts.Select(b => b.Key.ToString().ToLowerInvariant() + " \"" + b.Value + "\"")));
                if (d.Items != null) sb.Append("  items: ").AppendLine(string.Join(", ", d.Items.Select((t, i) => "[" + i + "] " + t + (i == d.CheckedItem ? " (checked)" : ""))));
                Tree(sb, d.Window.DecorView, 1, new Dictionary<int, int>());
            }
            if (PopupMenu.Current is PopupMenu pm) sb.Append("popup menu: ").AppendLine(string.Join(", ", Enumerable.Range(0, pm.Menu.Size()).Select(pm.Menu.GetItem).Where(m => m.IsVisible).Select(MenuText)));
            if (PopupWindow.Current?.ContentView is View pv) { sb.AppendLine("popup:"); Tree(sb, pv, 1, new Dictionary<int, int>()); }
            if (ShownSnackbar() is Snackbar s) sb.Append("snackbar: \"").Append(s.Text).AppendLine(s.ActionText != null ? "\" [" + s.ActionText + "]" : "\"");
            foreach (var h in SwipedRows()) sb.Append("swiped row actions: ").AppendLine(string.Join(", ", h.SwipedCanvas.Texts.Select(t => "\"" + t.Text + "\"")));
            foreach (var t in Toast.Shown.Skip(toastMark)) sb.Append("toast: ").AppendLine(t);
            foreach (var i in ActivityHost.ExternalIntents.Skip(intentMark)) sb.Append("outside the app: ").Append(i.Action).AppendLine(i.DataString != null ? " " + i.DataString : "");
            if (ActivityHost.PendingExternal is Intent pending) sb.Append("waiting for the answer of another app: ").Append(pending.Action).AppendLine(" (choose <file>, choose cancel or back)");
            foreach (var e in Errors.Skip(errorMark)) sb.Append("error: ").Append(e.GetType().Name).Append(": ").AppendLine(e.Message);
            return sb.ToString();
        });

        /// <summary>Notifications in the tray, scheduled jobs and set alarms.</summary>
        public string Notifications() => Ui(() =>
        {
            var sb = new StringBuilder();
            var posted = NotificationManager.Posted;
            sb.AppendLine(posted.Count == 0 ? "notifications: none" : "notifications:");
            for (int i = 0; i < posted.Count; i++)
                sb.Append("  [").Append(i).Append("] \"").Append(posted[i].Notification.Title).Append("\" ").AppendLine(posted[i].Notification.BigText ?? posted[i].Notification.Text);
            foreach (var j in JobScheduler.Jobs)
                sb.Append("job: ").Append(j.Info.Service.ShortClassName).Append(" #").Append(j.Info.Id)
                  .Append(j.Info.IsPeriodic ? " every " + TimeSpan.FromMilliseconds(j.Info.IntervalMillis) : "")
                  .AppendLine(j.Running ? " (running)" : j.IsDue ? " (due)" : " (next " + j.NextRunUtc.ToLocalTime().ToString("g") + ")");
            foreach (var a in AlarmManager.Alarms)
            {
                var i = a.Operation.Intent;
                sb.Append("alarm: ").Append(i.Component?.ShortClassName ?? i.Action).AppendLine(a.IsDue ? " (due)" : " (at " + a.TriggerTimeUtc.ToLocalTime().ToString("g") + ")");
            }
            return sb.ToString();
        });

        static string MenuText(IMenuItem m) => "#" + (ResourceTable.IdName(m.ItemId) ?? m.ItemId.ToString()) + " \"" + m.TitleFormatted + "\"";

        /// <summary>Views worth a line: with an id name, a text or list content; plain containers only pass on their children.
        /// The copies after the first of an id on screen are marked @n: (tap id@n reaches them).</summary>
        static void Tree(StringBuilder sb, View v, int depth, Dictionary<int, int> copies)
        {
            var name = v.Id != View.NoId ? ResourceTable.IdName(v.Id) : null;
            var line = new StringBuilder(v.GetType().Name);
            if (name != null && v.IsOnScreen)
            {
                var copy = copies[v.Id] = copies.TryGetValue(v.Id, out var seen) ? seen + 1 : 0;
                if (copy > 0) line.Insert(0, "@" + copy + ":");
            }
            int plain = line.Length;
            if (name != null) line.Append(" #").Append(name);
            switch (v)
            {
                case TextView t:
                    if (!string.IsNullOrEmpty(t.Text)) line.Append(" \"").Append(t.Text.Replace("\n", "\\n")).Append('"');
                    else if (t is EditText && t.Hint != null) line.Append(" hint \"").Append(t.Hint).Append('"');
                    if (t is ICheckable c) line.Append(c.Checked ? " [x]" : " [ ]");
                    if (!string.IsNullOrEmpty(t.Error)) line.Append(" error \"").Append(t.Error).Append('"');
                    break;
                case TextInputLayout til when til.ErrorEnabled && !string.IsNullOrEmpty(til.Error): line.Append(" error \"").Append(til.Error).Append('"'); break;
                case AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout srl when srl.Refreshing: line.Append(" (refreshing)"); break;
                case Toolbar tb when tb.Title != null: line.Append(" \"").Append(tb.Title).Append('"'); break;
                case WebView w:
                    line.Append(" url ").Append(w.Url ?? "(none)");
                    if (w.Document != null) line.Append(" text \"").Append(HtmlText(w.Document)).Append('"');
                    break;
                case RecyclerView r: line.Append(" (").Append(r.ViewHolders.Count).Append(" items)"); break;
                case AbsSpinner s: line.Append(" (").Append(s.Count).Append(" items, selected ").Append(s.SelectedItemPosition).Append(')'); break;
                case AdapterView a: line.Append(" (").Append(a.Count).Append(" items)"); break;
                case TabLayout tl: line.Append(" (tab ").Append(tl.SelectedTabPosition).Append(" of ").Append(tl.TabCount).Append(')'); break;
                case ViewPager p: line.Append(" (page ").Append(p.CurrentItem).Append(" of ").Append(p.Adapter?.Count ?? 0).Append(')'); break;
                case ViewGroup when CalendarLibrary.IsCalendar(v): line.Append(" (").Append(CalendarLibrary.Describe(v)).Append(')'); break;
                case View when v.GetType().Name == "PlotView": line.Append(Chart(v, depth + 1)); break;
            }
            if (v.Visibility != ViewStates.Visible) line.Append(v.Visibility == ViewStates.Gone ? " (gone)" : " (invisible)");
            else if (!v.Enabled) line.Append(" (disabled)");
            bool shown = line.Length > plain;
            if (shown) sb.Append(' ', 2 * depth).Append(line).AppendLine();
            if (v.Visibility != ViewStates.Visible || v is not ViewGroup g) return;
            bool list = v is RecyclerView || v is AdapterView;
            int childDepth = depth + (shown ? 1 : 0);
            for (int i = 0; i < g.ChildCount; i++)
            {
                var c = g.GetChildAt(i);
                if (c.Visibility == ViewStates.Visible && v.IsOnScreen && !c.IsOnScreen) continue; // another page of a pager
                if (list) sb.Append(' ', 2 * childDepth).Append('[').Append(i).AppendLine("]");
                Tree(sb, c, childDepth + (list ? 1 : 0), copies);
            }
        }

        /// <summary>The text a page of HTML shows: no tags, scripts or styles, entities decoded, white space folded (its first 2000 characters).</summary>
        static string HtmlText(string html)
        {
            var text = System.Text.RegularExpressions.Regex.Replace(html, @"<(script|style)\b.*?</\1\s*>|<[^>]*>", " ", System.Text.RegularExpressions.RegexOptions.Singleline | System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            text = System.Text.RegularExpressions.Regex.Replace(System.Net.WebUtility.HtmlDecode(text), @"\s+", " ").Trim();
            return text.Length > 2000 ? text.Substring(0, 2000) + "..." : text;
        }

        /// <summary>The series of an OxyPlot chart view, a line each: its points (x as a day on a date axis) — read by name, as the device does not build against OxyPlot.</summary>
        static string Chart(View v, int depth)
        {
            object Get(object o, string p) => o?.GetType().GetProperty(p)?.GetValue(o);
            var model = Get(v, "Model");
            bool dates = (Get(model, "Axes") as System.Collections.IEnumerable)?.Cast<object>().Any(a => a.GetType().Name == "DateTimeAxis") == true;
            var sb = new StringBuilder();
            int n = 0;
            foreach (var series in (Get(model, "Series") as System.Collections.IEnumerable)?.Cast<object>() ?? Enumerable.Empty<object>())
            {
                var points = (Get(series, "Points") as System.Collections.IEnumerable)?.Cast<object>().Select(p =>
                {
                    double x = (double)Get(p, "X"), y = (double)Get(p, "Y");
                    return (dates ? DateTime.FromOADate(x).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : x.ToString("0.##", CultureInfo.InvariantCulture)) + " " + y.ToString("0.##", CultureInfo.InvariantCulture);
                });
                sb.Append('\n').Append(' ', 2 * depth).Append("series ").Append(n++).Append(": ").Append(string.Join(", ", points ?? Enumerable.Empty<string>()));
            }
            return sb.ToString();
        }

        /// <summary>Roots that take taps: the open dialog (modal), else popup content and the top activity.</summary>
        static IEnumerable<View> Roots()
        {
            if (DialogHost.Current is Dialog d) { yield return d.Window.DecorView; yield break; }
            if (PopupWindow.Current?.ContentView is View p) yield return p;
            if (ActivityHost.Current is Android.App.Activity a) yield return a.Window.DecorView;
        }

        static IEnumerable<View> Views(IEnumerable<View> roots)
        {
            foreach (var r in roots)
            {
                if (r == null) continue;
                yield return r;
                if (r is ViewGroup g)
                    foreach (var v in Views(Enumerable.Range(0, g.ChildCount).Select(g.GetChildAt).ToList())) yield return v;
            }
        }

        void Act(Action action)
        {
            toastMark = Toast.Shown.Count; intentMark = ActivityHost.ExternalIntents.Count; lock (errors) errorMark = errors.Count;
            Ui(() => { action(); return 0; });
            if (!Settle()) Console.Error.WriteLine("[device] the app is still busy after " + TimeoutMillis + " ms");
        }

        T Ui<T>(Func<T> f)
        {
            if (ui == null) throw new InvalidOperationException("the device is not running");
            try { return Looper.MainLooper.Invoke(f); }
            catch (AggregateException e) when (e.InnerExceptions.Count == 1) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }

        /// <summary>Waits until the UI queue has nothing due soon, no HTTP request is in flight and no pool work is queued, for QuietMillis on end (at most TimeoutMillis).</summary>
        public bool Settle() => Settle(QuietMillis);

        bool Settle(int quietMillis)
        {
            if (Looper.MainLooper.IsCurrentThread) throw new InvalidOperationException("Settle waits for the UI thread; call it from another thread");
            var clock = Stopwatch.StartNew();
            long quietSince = -1;
            while (clock.ElapsedMilliseconds < TimeoutMillis)
            {
                bool idle = Looper.MainLooper.IsIdle(QuietMillis) && HttpWatch.InFlight == 0 && ThreadPool.PendingWorkItemCount == 0;
                if (!idle) quietSince = -1;
                else if (quietSince < 0) quietSince = clock.ElapsedMilliseconds;
                else if (clock.ElapsedMilliseconds - quietSince >= quietMillis) return true;
                Thread.Sleep(10);
            }
            return false;
        }

        /// <summary>Counts HTTP requests in flight (HttpClient's diagnostic events).</summary>
        sealed class HttpWatch : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
        {
            static int inFlight, installed;
            public static int InFlight => Volatile.Read(ref inFlight);
            public static void Install() { if (Interlocked.Exchange(ref installed, 1) == 0) DiagnosticListener.AllListeners.Subscribe(new HttpWatch()); }
            public void OnNext(DiagnosticListener l) { if (l.Name == "HttpHandlerDiagnosticListener") l.Subscribe(this, n => n == "System.Net.Http.Request" || n == "System.Net.Http.Response"); }
            public void OnNext(KeyValuePair<string, object> e)
            {
                if (e.Key == "System.Net.Http.Request") Interlocked.Increment(ref inFlight);
                else if (e.Key == "System.Net.Http.Response") Interlocked.Decrement(ref inFlight);
            }
            public void OnCompleted() { }
            public void OnError(Exception error) { }
        }
    }

    /// <summary>An action the screen does not allow (no such view, disabled, no dialog...).</summary>
    public class DeviceException : Exception { public DeviceException(string message) : base(message) { } }
}
