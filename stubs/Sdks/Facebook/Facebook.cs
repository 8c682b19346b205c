// Stand-in for the Facebook Android SDK login (Xamarin.Facebook, Xamarin.Facebook.Login): signs in the account that the device setting DORMEVEL_DEVICE_SOCIAL_ACCOUNT names (an email), else reports the login as cancelled.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Org.Json;
using Xamarin.Facebook.Login;

namespace Xamarin.Facebook
{
	public class FacebookException : Exception
	{
		public FacebookException(string message) : base(message)
		{
		}
	}

	public enum LoggingBehavior
	{
		Requests
	}

	public static class FacebookSdk
	{
		public static readonly HashSet<LoggingBehavior> LoggingBehaviors = new HashSet<LoggingBehavior>();

		/// <summary>
		/// Only adds the behaviour to LoggingBehaviors; unlike the SDK, this stub then logs
		/// nothing.
		/// </summary>
		public static void AddLoggingBehavior(LoggingBehavior behavior)
		{
			lock (LoggingBehaviors)
				LoggingBehaviors.Add(behavior);
		}
	}

	public class AccessToken : Java.Lang.Object
	{
		internal const string AccountSetting = "DORMEVEL_DEVICE_SOCIAL_ACCOUNT";

		internal AccessToken(string userId, ICollection<string> permissions)
		{
			UserId = userId;
			Permissions = permissions;
			// The token is a local string built from the user id and a fresh GUID, not one issued
			// by Facebook.
			Token = $"facebook:{userId}:{Guid.NewGuid():N}";
		}

		public static AccessToken CurrentAccessToken { get; internal set; }

		public string Token { get; }
		public string UserId { get; }
		public ICollection<string> Permissions { get; }

		/// <summary>Gives a new token while the device still has the account the current token was issued to.</summary>
		public static void RefreshCurrentAccessTokenAsync(IAccessTokenRefreshCallback callback)
		{
			// No server is asked, unlike the SDK. The refresh fails unless
			// DORMEVEL_DEVICE_SOCIAL_ACCOUNT still names the token's user; otherwise it gives a
			// new local token with the old permissions.
			var current = CurrentAccessToken;
			if (current == null || current.UserId != System.Environment.GetEnvironmentVariable(AccountSetting))
			{
				callback.OnTokenRefreshFailed(new FacebookException("No access token to refresh for this device's account."));
				return;
			}
			CurrentAccessToken = new AccessToken(current.UserId, current.Permissions);
			callback.OnTokenRefreshed(CurrentAccessToken);
		}

		public interface IAccessTokenRefreshCallback
		{
			void OnTokenRefreshed(AccessToken accessToken);
			void OnTokenRefreshFailed(FacebookException exception);
		}
	}

	public interface IFacebookCallback
	{
		void OnSuccess(Java.Lang.Object result);
		void OnCancel();
		void OnError(FacebookException error);
	}

	public interface ICallbackManager
	{
		bool OnActivityResult(int requestCode, int resultCode, Intent data);
	}

	public static class CallbackManagerFactory
	{
		public static ICallbackManager Create() => new CallbackManager();

		/// <summary>Hands the login screen's result to the callback that LoginManager registered on it.</summary>
		internal class CallbackManager : ICallbackManager
		{
			internal Func<int, Intent, bool> LoginResultHandler;

			public bool OnActivityResult(int requestCode, int resultCode, Intent data)
			{
				return requestCode == LoginManager.LoginRequestCode && LoginResultHandler != null && LoginResultHandler(resultCode, data);
			}
		}
	}

	public class GraphRequest : Java.Lang.Object
	{
		readonly AccessToken accessToken;
		readonly IGraphJSONObjectCallback callback;

		GraphRequest(AccessToken accessToken, IGraphJSONObjectCallback callback)
		{
			this.accessToken = accessToken;
			this.callback = callback;
		}

		public Bundle Parameters { get; set; }

		public static GraphRequest NewMeRequest(AccessToken accessToken, IGraphJSONObjectCallback callback) => new GraphRequest(accessToken, callback);

		/// <summary>Answers "me" with the requested fields (id, email) of the token's account, on the main thread once the caller has returned.</summary>
		public void ExecuteAsync()
		{
			// Answered locally with no Graph API request. Both id and email give the account's
			// email, where Facebook gives its own user id for id, and other fields are left out.
			JSONObject data = null;
			var response = new GraphResponse();
			if (accessToken == null)
			{
				response.Error = new FacebookRequestError(new FacebookException("An access token is required to request this resource."));
			}
			else
			{
				data = new JSONObject();
				var fields = (Parameters?.GetString("fields") ?? "id").Split(',').Select(f => f.Trim());
				foreach (var field in fields)
				{
					if (field == "id")
						data.Put("id", accessToken.UserId);
					else if (field == "email" && accessToken.Permissions.Contains("email"))
						data.Put("email", accessToken.UserId);
				}
			}
			new Handler(Looper.MainLooper).Post(() => callback?.OnCompleted(data, response));
		}

		public interface IGraphJSONObjectCallback
		{
			void OnCompleted(JSONObject data, GraphResponse response);
		}
	}

	public class GraphResponse : Java.Lang.Object
	{
		public FacebookRequestError Error { get; internal set; }
	}

	public class FacebookRequestError : Java.Lang.Object
	{
		public FacebookRequestError(FacebookException exception)
		{
			Exception = exception;
		}

		public FacebookException Exception { get; }
	}
}

namespace Xamarin.Facebook.Login
{
	public enum DefaultAudience
	{
		OnlyMe
	}

	public class LoginResult : Java.Lang.Object
	{
		public LoginResult(AccessToken accessToken)
		{
			AccessToken = accessToken;
		}

		public AccessToken AccessToken { get; }
	}

	public class LoginManager : Java.Lang.Object
	{
		internal const int LoginRequestCode = 0xFB;
		internal const string PermissionsExtra = "facebook.permissions";
		internal const string UserIdExtra = "facebook.userId";

		public static LoginManager Instance { get; } = new LoginManager();

		public DefaultAudience DefaultAudience { get; private set; }

		/// <summary>
		/// Only stores the audience; this stub's login never reads it.
		/// </summary>
		public LoginManager SetDefaultAudience(DefaultAudience audience)
		{
			DefaultAudience = audience;
			return this;
		}

		public void RegisterCallback(ICallbackManager callbackManager, IFacebookCallback callback)
		{
			((CallbackManagerFactory.CallbackManager)callbackManager).LoginResultHandler = (resultCode, data) =>
			{
				var userId = data?.GetStringExtra(UserIdExtra);
				if (resultCode != (int)Result.Ok || string.IsNullOrEmpty(userId))
				{
					callback.OnCancel();
					return true;
				}
				AccessToken.CurrentAccessToken = new AccessToken(userId, data.GetStringArrayExtra(PermissionsExtra) ?? new string[0]);
				callback.OnSuccess(new LoginResult(AccessToken.CurrentAccessToken));
				return true;
			};
		}

		/// <summary>Opens the login screen from the fragment; its result comes back through the fragment's OnActivityResult to the callback manager.</summary>
		public void LogInWithReadPermissions(AndroidX.Fragment.App.Fragment fragment, ICollection<string> permissions)
		{
			// Starts this stub's FacebookLoginActivity, which answers at once from
			// DORMEVEL_DEVICE_SOCIAL_ACCOUNT instead of showing Facebook's login.
			var intent = new Intent(fragment.Activity, typeof(FacebookLoginActivity));
			intent.PutExtra(PermissionsExtra, permissions.ToArray());
			fragment.StartActivityForResult(intent, LoginRequestCode);
		}

		public void LogOut()
		{
			AccessToken.CurrentAccessToken = null;
		}
	}

	/// <summary>The login screen: logs in the device's account at once with the asked permissions, or cancels when the device has none.</summary>
	[Activity]
	public class FacebookLoginActivity : Activity
	{
		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			var email = System.Environment.GetEnvironmentVariable(AccessToken.AccountSetting);
			if (string.IsNullOrEmpty(email))
			{
				SetResult(Result.Canceled);
			}
			else
			{
				var data = new Intent();
				data.PutExtra(LoginManager.UserIdExtra, email);
				data.PutExtra(LoginManager.PermissionsExtra, Intent.GetStringArrayExtra(LoginManager.PermissionsExtra));
				SetResult(Result.Ok, data);
			}
			Finish();
		}
	}
}
