// Stand-in for Firebase Cloud Messaging (Firebase.Messaging): a device token, topic subscriptions, and the delivery of the
// messages sent to those topics. The push service stand-in is served by the server stand-in at the server's base URL
// (DORMEVEL_API_HOST): this device tells it its topics and long-polls it for their messages; each message is handed, as FCM
// does, to the app's messaging service (the [Service] with the MESSAGING_EVENT intent filter): OnMessageReceived on a worker
// thread, or, for a notification message while the app is in the background, a notification in the tray that opens the
// app's launcher activity with the message's data as extras.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Threading;
using Android.App;
using Android.Content;
using Android.OS;

namespace Firebase.Messaging
{
	public sealed class FirebaseMessaging : Java.Lang.Object
	{
		public static FirebaseMessaging Instance { get; } = new FirebaseMessaging();

		/// <summary>Topics the app is subscribed to now.</summary>
		public static readonly List<string> Topics = new List<string>();
		/// <summary>Every topic the app asked to leave, in order.</summary>
		public static readonly List<string> UnsubscribedTopics = new List<string>();

		readonly string token = Guid.NewGuid().ToString("N");

		public Android.Gms.Tasks.Task GetToken() => new Android.Gms.Tasks.Task(new Java.Lang.String(token));

		public Android.Gms.Tasks.Task SubscribeToTopic(string topic)
		{
			lock (Topics)
				if (!Topics.Contains(topic))
					Topics.Add(topic);
			PushChannel.TopicsChanged(token);
			return new Android.Gms.Tasks.Task(null);
		}

		public Android.Gms.Tasks.Task UnsubscribeFromTopic(string topic)
		{
			lock (Topics)
			{
				Topics.Remove(topic);
				UnsubscribedTopics.Add(topic);
			}
			PushChannel.TopicsChanged(token);
			return new Android.Gms.Tasks.Task(null);
		}
	}

	/// <summary>
	/// The device's connection to the push service stand-in: POST {host}/fcm/{token}/topics sets this device's topics,
	/// GET {host}/fcm/{token} waits for the messages sent to them. Its requests are not the app's (no HTTP diagnostics),
	/// so a device waiting for the app to settle does not wait for the open poll.
	/// </summary>
	static class PushChannel
	{
		public const string MessagingEvent = "com.google.firebase.MESSAGING_EVENT";
		static readonly HttpClient Http = new HttpClient(new SocketsHttpHandler { ActivityHeadersPropagator = null, UseProxy = false }) { Timeout = TimeSpan.FromMinutes(2) };
		static readonly object Sending = new object();
		static Thread poller;
		static Type service;

		static string Host => System.Environment.GetEnvironmentVariable("DORMEVEL_API_HOST")?.TrimEnd('/');

		public static void TopicsChanged(string token)
		{
			if (string.IsNullOrEmpty(Host)) return;
			System.Threading.Tasks.Task.Run(() =>
			{
				lock (Sending) // the last change sends the topics as they are now
				{
					string topics;
					lock (FirebaseMessaging.Topics) topics = JsonSerializer.Serialize(FirebaseMessaging.Topics);
					try { Http.PostAsync(Host + "/fcm/" + token + "/topics", new StringContent(topics, Encoding.UTF8, "application/json")).Result.Dispose(); }
					catch (Exception e) { Console.Error.WriteLine("[fcm] topics not sent: " + e.GetBaseException().Message); }
					if (poller != null) return;
					poller = new Thread(() => Poll(token)) { IsBackground = true, Name = "FCM" };
					poller.Start();
				}
			});
		}

		static void Poll(string token)
		{
			while (true)
			{
				try
				{
					if (!Android.Net.ConnectivityManager.ReachesHosts) { Thread.Sleep(500); continue; }
					using var doc = JsonDocument.Parse(Http.GetStringAsync(Host + "/fcm/" + token).Result);
					foreach (var m in doc.RootElement.EnumerateArray())
						Deliver(m);
				}
				catch (Exception) { Thread.Sleep(1000); } // the server is away: try again
			}
		}

		/// <summary>Starts the app's messaging service with the message as an intent, as the host does for FCM.</summary>
		static void Deliver(JsonElement message)
		{
			service ??= AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); } })
				.FirstOrDefault(t => typeof(FirebaseMessagingService).IsAssignableFrom(t) && t.GetCustomAttribute<IntentFilterAttribute>()?.Actions.Contains(MessagingEvent) == true);
			if (service == null || Application.Context == null) return;
			var intent = new Intent(Application.Context, service).SetAction(MessagingEvent);
			if (message.TryGetProperty("data", out var data))
				foreach (var p in data.EnumerateObject()) intent.PutExtra(p.Name, p.Value.GetString());
			if (message.TryGetProperty("notification", out var n))
			{
				if (n.TryGetProperty("title", out var title)) intent.PutExtra(RemoteMessage.TitleKey, title.GetString());
				if (n.TryGetProperty("body", out var body)) intent.PutExtra(RemoteMessage.BodyKey, body.GetString());
			}
			Application.Context.StartService(intent);
		}
	}

	public class FirebaseMessagingService : Service
	{
		static int shown;

		public override IBinder OnBind(Intent intent) => null;

		/// <summary>A message arrives (on the main thread): a notification message while no activity of the app is shown goes to
		/// the tray; anything else goes to OnMessageReceived on a worker thread.</summary>
		public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
		{
			if (intent?.Action != PushChannel.MessagingEvent) return StartCommandResult.NotSticky;
			var extras = intent.Extras ?? new Bundle();
			var data = extras.KeySet().Where(k => k != RemoteMessage.TitleKey && k != RemoteMessage.BodyKey).ToDictionary(k => k, k => extras.GetString(k));
			var message = new RemoteMessage(data, extras.GetString(RemoteMessage.TitleKey), extras.GetString(RemoteMessage.BodyKey));
			if (message.GetNotification() != null && !ActivityHost.Stack.Any(a => a.HasWindowFocus))
				ShowInTray(message);
			else
				System.Threading.Tasks.Task.Run(() => OnMessageReceived(message));
			return StartCommandResult.NotSticky;
		}

		void ShowInTray(RemoteMessage message)
		{
			var manager = (NotificationManager)GetSystemService(NotificationService);
			if (!manager.AreNotificationsEnabled()) return;
			var open = ActivityHost.LauncherIntent(this, GetType().Assembly);
			foreach (var p in message.Data) open.PutExtra(p.Key, p.Value);
			var id = Interlocked.Increment(ref shown);
			manager.Notify(id, new Notification.Builder(this, "fcm_fallback_notification_channel")
				.SetContentTitle(message.GetNotification().Title)
				.SetContentText(message.GetNotification().Body)
				.SetAutoCancel(true)
				.SetContentIntent(PendingIntent.GetActivity(this, id, open, PendingIntentFlags.OneShot))
				.Build());
		}

		public virtual void OnMessageReceived(RemoteMessage message)
		{
		}

		public virtual void OnNewToken(string token)
		{
		}
	}

	/// <summary>A push message: its data pairs and, for a notification message, its title and body.</summary>
	public class RemoteMessage : Java.Lang.Object
	{
		internal const string TitleKey = "gcm.notification.title", BodyKey = "gcm.notification.body";
		readonly Notification notification;

		public RemoteMessage(IDictionary<string, string> data, string title = null, string body = null)
		{
			Data = data ?? new Dictionary<string, string>();
			if (title != null || body != null)
				notification = new Notification(title, body);
		}

		public IDictionary<string, string> Data { get; }

		public Notification GetNotification() => notification;

		public class Notification : Java.Lang.Object
		{
			public Notification(string title, string body)
			{
				Title = title;
				Body = body;
			}

			public string Title { get; }
			public string Body { get; }
		}
	}
}
