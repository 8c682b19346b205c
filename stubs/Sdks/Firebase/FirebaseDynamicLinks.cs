// Stand-in for Firebase Dynamic Links (Firebase.DynamicLinks): no link unless the launching intent carries an http(s) link (its "link" parameter, else the URL itself).
using System;
using System.Web;
using Android.Content;

namespace Firebase.DynamicLinks
{
	public sealed class FirebaseDynamicLinks : Java.Lang.Object
	{
		public static FirebaseDynamicLinks Instance { get; } = new FirebaseDynamicLinks();

		public Android.Gms.Tasks.Task GetDynamicLink(Intent intent)
		{
			var url = intent?.Data?.ToString();
			if (string.IsNullOrEmpty(url) || !Uri.TryCreate(url, UriKind.Absolute, out var uri) || (uri.Scheme != "http" && uri.Scheme != "https"))
				return new Android.Gms.Tasks.Task(null);

			var link = HttpUtility.ParseQueryString(uri.Query)["link"];
			return new Android.Gms.Tasks.Task(new PendingDynamicLinkData(Android.Net.Uri.Parse(string.IsNullOrEmpty(link) ? url : link)));
		}
	}

	public class PendingDynamicLinkData : Java.Lang.Object
	{
		public PendingDynamicLinkData(Android.Net.Uri link)
		{
			Link = link;
		}

		public Android.Net.Uri Link { get; }
	}
}
