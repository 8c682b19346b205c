// Stand-in for Firebase Cloud Messaging (Firebase.Messaging): a device token, topic subscriptions kept for tests to read, and the service base class the device hands push messages to.
using System;
using System.Collections.Generic;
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
			return new Android.Gms.Tasks.Task(null);
		}

		public Android.Gms.Tasks.Task UnsubscribeFromTopic(string topic)
		{
			lock (Topics)
			{
				Topics.Remove(topic);
				UnsubscribedTopics.Add(topic);
			}
			return new Android.Gms.Tasks.Task(null);
		}
	}

	public class FirebaseMessagingService : Service
	{
		public override IBinder OnBind(Intent intent) => null;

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
