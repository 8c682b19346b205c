// Stand-in of the Android host (notifications, pending intents, alarms and scheduled jobs, recorded and runnable on request) for running the app without a device.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;

namespace Android.App
{
    public class Notification : Java.Lang.Object, IParcelable
    {
        public string ChannelId { get; internal set; }
        public string Title { get; internal set; }
        public string Text { get; internal set; }
        public string BigText { get; internal set; }
        public int SmallIcon { get; internal set; }
        public Bitmap LargeIcon { get; internal set; }
        public PendingIntent ContentIntent { get; internal set; }
        public bool AutoCancel { get; internal set; }
        public long When { get; internal set; }
        public Color Color { get; internal set; }
        public int DescribeContents() => 0;
        /// <summary>
        /// WriteToParcel writes nothing in this stub. On Android it writes the notification's
        /// fields to the parcel.
        /// </summary>
        public void WriteToParcel(Parcel dest, ParcelableWriteFlags flags) { }
        public override string ToString() => Title + ": " + Text;

        public class Builder : Java.Lang.Object
        {
            readonly Notification n = new Notification();
            /// <summary>
            /// The context is not used by this builder.
            /// </summary>
            public Builder(Context context) { }
            public Builder(Context context, string channelId) { n.ChannelId = channelId; }
            public Builder SetContentTitle(string title) { n.Title = title; return this; }
            public Builder SetContentTitle(Java.Lang.ICharSequence title) { n.Title = title?.ToString(); return this; }
            public Builder SetContentText(string text) { n.Text = text; return this; }
            public Builder SetContentText(Java.Lang.ICharSequence text) { n.Text = text?.ToString(); return this; }
            public Builder SetSmallIcon(int icon) { n.SmallIcon = icon; return this; }
            public Builder SetLargeIcon(Bitmap icon) { n.LargeIcon = icon; return this; }
            public Builder SetAutoCancel(bool autoCancel) { n.AutoCancel = autoCancel; return this; }
            public Builder SetContentIntent(PendingIntent intent) { n.ContentIntent = intent; return this; }
            public Builder SetColor(int argb) { n.Color = new Color(argb); return this; }
            public Builder SetWhen(long when) { n.When = when; return this; }
            /// <summary>
            /// SetShowWhen, SetVibrate, SetSound, SetPriority and SetOngoing keep nothing.
            /// Priority, sound, vibration and ongoing state never show on the built notification.
            /// </summary>
            public Builder SetShowWhen(bool show) => this;
            public Builder SetVibrate(long[] pattern) => this;
            public Builder SetSound(Android.Net.Uri sound) => this;
            public Builder SetPriority(int pri) => this;
            public Builder SetChannelId(string channelId) { n.ChannelId = channelId; return this; }
            public Builder SetOngoing(bool ongoing) => this;
            /// <summary>
            /// Only a BigTextStyle's text is kept. Other styles, and a BigTextStyle's title and
            /// summary, are dropped.
            /// </summary>
            public Builder SetStyle(Style style) { if (style is BigTextStyle b) n.BigText = b.Text; return this; }
            public Notification Build() => new Notification { ChannelId = n.ChannelId, Title = n.Title, Text = n.Text, BigText = n.BigText, SmallIcon = n.SmallIcon, LargeIcon = n.LargeIcon, ContentIntent = n.ContentIntent, AutoCancel = n.AutoCancel, When = n.When, Color = n.Color };
        }
        public abstract class Style : Java.Lang.Object { }
        public class BigTextStyle : Style
        {
            internal string Text;
            public BigTextStyle() { }
            public BigTextStyle BigText(string cs) { Text = cs; return this; }
            public BigTextStyle BigText(Java.Lang.ICharSequence cs) { Text = cs?.ToString(); return this; }
            public BigTextStyle SetBigContentTitle(string title) => this;
            public BigTextStyle SetSummaryText(string cs) => this;
        }
        public class BigPictureStyle : Style
        {
            public BigPictureStyle() { }
            /// <summary>
            /// The picture is ignored, as are the summary and title.
            /// </summary>
            public BigPictureStyle BigPicture(Bitmap b) => this;
            public BigPictureStyle SetSummaryText(string cs) => this;
            public BigPictureStyle SetBigContentTitle(string title) => this;
        }
    }

    public enum NotificationImportance { Unspecified = -1000, None = 0, Min = 1, Low = 2, Default = 3, High = 4, Max = 5 }

    public class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance) { Id = id; Name = name; Importance = importance; }
        public NotificationChannel(string id, Java.Lang.ICharSequence name, NotificationImportance importance) : this(id, name?.ToString(), importance) { }
        public string Id { get; }
        public string Name { get; set; }
        public NotificationImportance Importance { get; set; }
        public string Description { get; set; }
        public int LightColor { get; set; }
        public bool ShouldVibrate { get; private set; }
        /// <summary>
        /// EnableLights, SetVibrationPattern and SetShowBadge keep nothing on the channel.
        /// </summary>
        public void EnableLights(bool lights) { }
        public void EnableVibration(bool vibration) => ShouldVibrate = vibration;
        public void SetVibrationPattern(long[] pattern) { }
        public void SetShowBadge(bool show) { }
    }

    /// <summary>A notification as posted (id, tag, content).</summary>
    public sealed class PostedNotification
    {
        internal PostedNotification(string tag, int id, Notification n) { Tag = tag; Id = id; Notification = n; }
        public string Tag { get; }
        public int Id { get; }
        public Notification Notification { get; }
        /// <summary>Taps it: sends its content intent (and removes it when auto-cancel).</summary>
        public bool Tap()
        {
            if (Notification.AutoCancel) NotificationManager.Remove(Tag, Id);
            if (Notification.ContentIntent == null) return false;
            Notification.ContentIntent.Send();
            return true;
        }
    }

    public class NotificationManager : Java.Lang.Object
    {
        static readonly List<PostedNotification> posted = new List<PostedNotification>();
        static readonly Dictionary<string, NotificationChannel> channels = new Dictionary<string, NotificationChannel>();
        /// <summary>Notifications in the tray (oldest first).</summary>
        public static IReadOnlyList<PostedNotification> Posted { get { lock (posted) return posted.ToList(); } }
        /// <summary>Whether the user allows notifications (the device may turn them off).</summary>
        public static bool Enabled { get; set; } = true;

        internal static void Remove(string tag, int id) { lock (posted) posted.RemoveAll(p => p.Id == id && p.Tag == tag); }
        internal static void ResetState() { lock (posted) posted.Clear(); lock (channels) channels.Clear(); Enabled = true; }
        public void Notify(int id, Notification notification) => Notify(null, id, notification);
        /// <summary>
        /// The notification is recorded even when Enabled is false, or when its channel was never
        /// created. Android 8 and later does not show a notification in either case.
        /// </summary>
        public void Notify(string tag, int id, Notification notification)
        {
            lock (posted) { posted.RemoveAll(p => p.Id == id && p.Tag == tag); posted.Add(new PostedNotification(tag, id, notification)); }
        }
        public void Cancel(int id) => Remove(null, id);
        public void Cancel(string tag, int id) => Remove(tag, id);
        public void CancelAll() { lock (posted) posted.Clear(); }
        public void CreateNotificationChannel(NotificationChannel channel) { lock (channels) channels[channel.Id] = channel; }
        public void DeleteNotificationChannel(string channelId) { lock (channels) channels.Remove(channelId); }
        public NotificationChannel GetNotificationChannel(string channelId) { lock (channels) return channels.TryGetValue(channelId, out var c) ? c : null; }
        public IList<NotificationChannel> NotificationChannels { get { lock (channels) return channels.Values.ToList(); } }
        public bool AreNotificationsEnabled() => Enabled;
    }

    [Flags] public enum PendingIntentFlags { OneShot = 1073741824, NoCreate = 536870912, CancelCurrent = 268435456, UpdateCurrent = 134217728, Immutable = 67108864, Mutable = 33554432 }

    public sealed class PendingIntent : Java.Lang.Object, IParcelable
    {
        enum Kind { Activity, Broadcast, Service }
        readonly Kind kind;
        readonly Context context;
        readonly int requestCode;
        Intent intent;
        readonly PendingIntentFlags flags;
        bool used;
        static readonly List<PendingIntent> all = new List<PendingIntent>();
        internal static void ResetState() { lock (all) all.Clear(); }

        PendingIntent(Kind k, Context c, int code, Intent i, PendingIntentFlags f) { kind = k; context = c; requestCode = code; intent = i; flags = f; }
        /// <summary>
        /// Only the kind, request code, component type and action are compared. Intents that differ
        /// only in data, type or categories count as the same here, while Android's filterEquals
        /// tells them apart.
        /// </summary>
        bool Same(Kind k, int code, Intent i) => kind == k && requestCode == code && intent.ComponentType == i.ComponentType && intent.Action == i.Action;
        static PendingIntent Get(Kind k, Context c, int code, Intent i, PendingIntentFlags f)
        {
            lock (all)
            {
                var e = all.FirstOrDefault(p => p.Same(k, code, i));
                if (e != null && (f & PendingIntentFlags.CancelCurrent) == 0)
                {
                    if ((f & PendingIntentFlags.UpdateCurrent) != 0) e.intent = new Intent(i);
                    return e;
                }
                if ((f & PendingIntentFlags.NoCreate) != 0) return null;
                if (e != null) all.Remove(e);
                var p = new PendingIntent(k, c, code, new Intent(i), f);
                all.Add(p);
                return p;
            }
        }
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => Get(Kind.Activity, context, requestCode, intent, flags);
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags, Bundle options) => GetActivity(context, requestCode, intent, flags);
        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => Get(Kind.Broadcast, context, requestCode, intent, flags);
        public static PendingIntent GetService(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => Get(Kind.Service, context, requestCode, intent, flags);
        public Intent Intent => intent;
        public void Cancel() { lock (all) all.Remove(this); }
        /// <summary>Does what the intent asks: starts the activity (new task), sends the broadcast or starts the service.</summary>
        public void Send()
        {
            // A sent one-shot intent, or one removed by Cancel, returns silently here or is sent
            // anyway. Android throws PendingIntent.CanceledException for a cancelled pending
            // intent.
            if (used && (flags & PendingIntentFlags.OneShot) != 0) return;
            used = true;
            var ctx = (Context)Application.Context ?? context;
            var i = new Intent(intent);
            switch (kind)
            {
                case Kind.Activity: i.AddFlags(ActivityFlags.NewTask); ctx.StartActivity(i); break;
                case Kind.Broadcast: ctx.SendBroadcast(i); break;
                case Kind.Service: ctx.StartService(i); break;
            }
        }
        public int DescribeContents() => 0;
        /// <summary>
        /// WriteToParcel writes nothing in this stub.
        /// </summary>
        public void WriteToParcel(Parcel dest, ParcelableWriteFlags flags) { }
        public override bool Equals(object obj) => obj is PendingIntent p && p.Same(kind, requestCode, intent);
        public override int GetHashCode() => requestCode;
    }

    public enum AlarmType { RtcWakeup = 0, Rtc = 1, ElapsedRealtimeWakeup = 2, ElapsedRealtime = 3 }

    /// <summary>A set alarm: when it fires (in its clock) and what it sends.</summary>
    public sealed class ScheduledAlarm
    {
        internal ScheduledAlarm(AlarmType t, long at, PendingIntent op) { Type = t; TriggerAt = at; Operation = op; }
        public AlarmType Type { get; }
        public long TriggerAt { get; }
        public PendingIntent Operation { get; }
        bool Wall => Type == AlarmType.Rtc || Type == AlarmType.RtcWakeup;
        public DateTime TriggerTimeUtc => Wall
            ? DateTimeOffset.FromUnixTimeMilliseconds(TriggerAt).UtcDateTime
            : SystemClock.UtcNow.AddMilliseconds(TriggerAt - SystemClock.ElapsedRealtime());
        /// <summary>Due by the phone's clocks: a wall-clock alarm by its date and time, an elapsed-time one by the time since boot.</summary>
        public bool IsDue => Wall ? TriggerTimeUtc <= SystemClock.UtcNow : TriggerAt <= SystemClock.ElapsedRealtime();
    }

    public class AlarmManager : Java.Lang.Object
    {
        static readonly List<ScheduledAlarm> alarms = new List<ScheduledAlarm>();
        public static IReadOnlyList<ScheduledAlarm> Alarms { get { lock (alarms) return alarms.ToList(); } }
        internal static void ResetState() { lock (alarms) alarms.Clear(); }

        /// <summary>Fires alarms that are due (or all, when all is true): each sends its pending intent once.</summary>
        public static int RunDue(bool all = false)
        {
            List<ScheduledAlarm> due;
            lock (alarms) { due = alarms.Where(a => all || a.IsDue).ToList(); foreach (var a in due) alarms.Remove(a); }
            foreach (var a in due) a.Operation.Send();
            return due.Count;
        }

        void Add(AlarmType type, long triggerAtMillis, PendingIntent operation)
        {
            lock (alarms) { alarms.RemoveAll(a => a.Operation.Equals(operation)); alarms.Add(new ScheduledAlarm(type, triggerAtMillis, operation)); }
        }
        public void Set(AlarmType type, long triggerAtMillis, PendingIntent operation) => Add(type, triggerAtMillis, operation);
        public void SetExact(AlarmType type, long triggerAtMillis, PendingIntent operation) => Add(type, triggerAtMillis, operation);
        public void SetExactAndAllowWhileIdle(AlarmType type, long triggerAtMillis, PendingIntent operation) => Add(type, triggerAtMillis, operation);
        public void SetAndAllowWhileIdle(AlarmType type, long triggerAtMillis, PendingIntent operation) => Add(type, triggerAtMillis, operation);
        /// <summary>
        /// The interval is dropped by both repeating setters. The alarm fires once and is removed
        /// by RunDue, whereas Android fires it again at each interval.
        /// </summary>
        public void SetInexactRepeating(AlarmType type, long triggerAtMillis, long intervalMillis, PendingIntent operation) => Add(type, triggerAtMillis, operation);
        public void SetRepeating(AlarmType type, long triggerAtMillis, long intervalMillis, PendingIntent operation) => Add(type, triggerAtMillis, operation);
        public void Cancel(PendingIntent operation) { lock (alarms) alarms.RemoveAll(a => a.Operation.Equals(operation)); }
        /// <summary>
        /// This always returns true. On Android 12 and later it is false unless the app may
        /// schedule exact alarms.
        /// </summary>
        public bool CanScheduleExactAlarms() => true;
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ActivityAttribute : Attribute
    {
        public bool MainLauncher { get; set; }
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Name { get; set; }
        public string Theme { get; set; }
        public bool NoHistory { get; set; }
        public bool Exported { get; set; }
        public bool Enabled { get; set; } = true;
        public bool ExcludeFromRecents { get; set; }
        public bool HardwareAccelerated { get; set; }
        public string ParentActivity { get; set; }
        public string TaskAffinity { get; set; }
        public Android.Content.PM.LaunchMode LaunchMode { get; set; }
        public Android.Content.PM.ScreenOrientation ScreenOrientation { get; set; }
        public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
        public Android.Views.SoftInput WindowSoftInputMode { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Assembly, AllowMultiple = false, Inherited = false)]
    public sealed class ApplicationAttribute : Attribute
    {
        public bool AllowBackup { get; set; } = true;
        public bool Debuggable { get; set; }
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public string Name { get; set; }
        public bool LargeHeap { get; set; }
        public bool UsesCleartextTraffic { get; set; }
        public string NetworkSecurityConfig { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ServiceAttribute : Attribute
    {
        public bool Exported { get; set; }
        public bool Enabled { get; set; } = true;
        public string Name { get; set; }
        public string Permission { get; set; }
        public string Process { get; set; }
        public bool DirectBootAware { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions; }
        public string[] Actions { get; }
        public string[] Categories { get; set; }
        public string DataScheme { get; set; }
        public string[] DataSchemes { get; set; }
        public string DataHost { get; set; }
        public string[] DataHosts { get; set; }
        public string DataPath { get; set; }
        public string DataPathPrefix { get; set; }
        public string DataPathPattern { get; set; }
        public string DataMimeType { get; set; }
        public bool AutoVerify { get; set; }
        public string Label { get; set; }
        public int Priority { get; set; }
    }


}

namespace Android.Content
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class BroadcastReceiverAttribute : Attribute
    {
        public bool Enabled { get; set; } = true;
        public bool Exported { get; set; }
        public string Name { get; set; }
        public string Permission { get; set; }
        public string Label { get; set; }
        public bool DirectBootAware { get; set; }
    }
}

namespace Android.App.Job
{
    public enum NetworkType { None = 0, Any = 1, Unmetered = 2, NotRoaming = 3, Cellular = 4 }

    public class JobInfo : Java.Lang.Object
    {
        JobInfo() { }
        public int Id { get; private set; }
        public ComponentName Service { get; private set; }
        public NetworkType NetworkType { get; private set; }
        public bool IsPeriodic => IntervalMillis > 0;
        public long IntervalMillis { get; private set; }
        public bool IsPersisted { get; private set; }
        public long MinLatencyMillis { get; private set; }

        public class Builder : Java.Lang.Object
        {
            readonly JobInfo j = new JobInfo();
            public Builder(int jobId, ComponentName jobService) { j.Id = jobId; j.Service = jobService; }
            public Builder SetRequiredNetworkType(NetworkType networkType) { j.NetworkType = networkType; return this; }
            public Builder SetPeriodic(long intervalMillis) { j.IntervalMillis = intervalMillis; return this; }
            /// <summary>
            /// The flex window is ignored.
            /// </summary>
            public Builder SetPeriodic(long intervalMillis, long flexMillis) { j.IntervalMillis = intervalMillis; return this; }
            public Builder SetPersisted(bool isPersisted) { j.IsPersisted = isPersisted; return this; }
            public Builder SetMinimumLatency(long minLatencyMillis) { j.MinLatencyMillis = minLatencyMillis; return this; }
            /// <summary>
            /// The deadline, charging and idle requirements are dropped, so they never hold a job
            /// back in RunDue.
            /// </summary>
            public Builder SetOverrideDeadline(long maxExecutionDelayMillis) => this;
            public Builder SetRequiresCharging(bool requiresCharging) => this;
            public Builder SetRequiresDeviceIdle(bool requiresDeviceIdle) => this;
            /// <summary>
            /// This returns the builder's one JobInfo rather than a new one. Calls to the builder
            /// after Build, or a second Build, change the JobInfo already built.
            /// </summary>
            public JobInfo Build() => j;
        }
    }

    public class JobParameters : Java.Lang.Object
    {
        internal JobParameters(JobInfo info) { JobId = info.Id; }
        public int JobId { get; }
    }

    /// <summary>A scheduled job and when it is next due (by the phone's time since boot, as the platform keeps it).</summary>
    public sealed class ScheduledJob
    {
        internal ScheduledJob(JobInfo info) { Info = info; NextRunAt = SystemClock.ElapsedRealtime() + info.MinLatencyMillis; }
        public JobInfo Info { get; }
        internal long NextRunAt;
        public DateTime NextRunUtc => SystemClock.UtcNow.AddMilliseconds(NextRunAt - SystemClock.ElapsedRealtime());
        public int Runs { get; internal set; }
        public bool Running { get; internal set; }
        public bool IsDue => !Running && NextRunAt <= SystemClock.ElapsedRealtime();
        /// <summary>Whether the phone's network meets the job's: a job that needs one waits for a network that reaches the internet.</summary>
        public bool NetworkMet => Info.NetworkType == NetworkType.None || Android.Net.ConnectivityManager.ReachesHosts;
    }

    public class JobScheduler : Java.Lang.Object
    {
        public const int ResultFailure = 0, ResultSuccess = 1;
        static readonly List<ScheduledJob> jobs = new List<ScheduledJob>();
        public static IReadOnlyList<ScheduledJob> Jobs { get { lock (jobs) return jobs.ToList(); } }
        internal static void ResetState() { lock (jobs) jobs.Clear(); }

        public int Schedule(JobInfo job)
        {
            if (job?.Service == null) return ResultFailure;
            lock (jobs) { jobs.RemoveAll(j => j.Info.Id == job.Id); jobs.Add(new ScheduledJob(job)); }
            return ResultSuccess;
        }
        public void Cancel(int jobId) { lock (jobs) jobs.RemoveAll(j => j.Info.Id == jobId); }
        public void CancelAll() { lock (jobs) jobs.Clear(); }
        public IList<JobInfo> AllPendingJobs { get { lock (jobs) return jobs.Select(j => j.Info).ToList(); } }
        public JobInfo GetPendingJob(int jobId) { lock (jobs) return jobs.FirstOrDefault(j => j.Info.Id == jobId)?.Info; }

        /// <summary>Runs the jobs that are due and whose network is there (or all, when all is true) on the UI thread: the job service's OnStartJob. Periodic jobs come due again after their interval.</summary>
        public static int RunDue(bool all = false)
        {
            List<ScheduledJob> due;
            lock (jobs) due = jobs.Where(j => !j.Running && (all || j.IsDue && j.NetworkMet)).ToList();
            foreach (var j in due)
            {
                j.Running = true;
                j.Runs++;
                Looper.MainLooper.Post(() =>
                {
                    var type = j.Info.Service.ComponentType();
                    var svc = (JobService)ActivityHost.Create(type);
                    svc.Scheduled = j;
                    svc.OnCreate();
                    if (!svc.OnStartJob(new JobParameters(j.Info))) svc.Done(false);
                });
            }
            return due.Count;
        }

        internal static void Finished(ScheduledJob j, bool reschedule)
        {
            j.Running = false;
            lock (jobs)
            {
                if (j.Info.IsPeriodic) j.NextRunAt = SystemClock.ElapsedRealtime() + j.Info.IntervalMillis;
                else if (reschedule) j.NextRunAt = SystemClock.ElapsedRealtime() + 30000;
                else jobs.Remove(j);
            }
        }
    }

    public abstract class JobService : Service
    {
        internal ScheduledJob Scheduled;
        protected JobService() { }
        protected JobService(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public abstract bool OnStartJob(JobParameters @params);
        public abstract bool OnStopJob(JobParameters @params);
        public void JobFinished(JobParameters @params, bool wantsReschedule) => Done(wantsReschedule);
        internal void Done(bool reschedule) { if (Scheduled != null) { JobScheduler.Finished(Scheduled, reschedule); Scheduled = null; Looper.MainLooper.Post(OnDestroy); } }
        public override IBinder OnBind(Intent intent) => null;
    }

    static class ComponentNameExtensions
    {
        public static Type ComponentType(this ComponentName c) => c.Type ?? ActivityHost.FindType(c.ClassName);
    }
}
