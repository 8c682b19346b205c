// Stand-in for Google Sign-In (Play services auth): signs in the account that the device setting DORMEVEL_DEVICE_SOCIAL_ACCOUNT names (an email), else reports the sign-in as cancelled.
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;

namespace Android.Gms.Auth.Api.SignIn
{
	public class GoogleSignInOptions : Java.Lang.Object
	{
		public static readonly GoogleSignInOptions DefaultSignIn = new GoogleSignInOptions(false, null);

		GoogleSignInOptions(bool requestsEmail, string serverClientId)
		{
			RequestsEmail = requestsEmail;
			ServerClientId = serverClientId;
		}

		internal bool RequestsEmail { get; }
		internal string ServerClientId { get; }

		public class Builder : Java.Lang.Object
		{
			bool requestsEmail;
			string serverClientId;

			public Builder(GoogleSignInOptions options)
			{
				requestsEmail = options.RequestsEmail;
				serverClientId = options.ServerClientId;
			}

			public Builder RequestEmail()
			{
				requestsEmail = true;
				return this;
			}

			public Builder RequestIdToken(string serverClientId)
			{
				this.serverClientId = serverClientId;
				return this;
			}

			public GoogleSignInOptions Build() => new GoogleSignInOptions(requestsEmail, serverClientId);
		}
	}

	public static class GoogleSignIn
	{
		public static GoogleSignInClient GetClient(Activity activity, GoogleSignInOptions options) => new GoogleSignInClient(activity, options);
	}

	public class GoogleSignInClient : Java.Lang.Object
	{
		internal const string AccountSetting = "DORMEVEL_DEVICE_SOCIAL_ACCOUNT";
		internal const string EmailExtra = "googlesignin.email";
		internal const string IdTokenExtra = "googlesignin.idToken";
		internal const string RequestsEmailExtra = "googlesignin.requestsEmail";
		internal const string ServerClientIdExtra = "googlesignin.serverClientId";

		/// <summary>Cleared by a sign-in, set by a sign-out; silent sign-in fails after a sign-out.</summary>
		static bool signedOut;

		readonly Activity activity;
		readonly GoogleSignInOptions options;

		internal GoogleSignInClient(Activity activity, GoogleSignInOptions options)
		{
			this.activity = activity;
			this.options = options;
		}

		/// <summary>Opens the account chooser; its result goes to Auth.GoogleSignInApi.GetSignInResultFromIntent.</summary>
		public Intent SignInIntent
		{
			get
			{
				// Opens this stub's GoogleSignInActivity, which takes
				// DORMEVEL_DEVICE_SOCIAL_ACCOUNT at once and shows no chooser.
				var intent = new Intent(activity, typeof(GoogleSignInActivity));
				intent.PutExtra(RequestsEmailExtra, options.RequestsEmail);
				intent.PutExtra(ServerClientIdExtra, options.ServerClientId);
				return intent;
			}
		}

		public Task<GoogleSignInAccount> SilentSignInAsync()
		{
			// Play services fails the task when there is no signed-in account. Here the task
			// instead completes with a null account after a sign-out or when
			// DORMEVEL_DEVICE_SOCIAL_ACCOUNT is empty.
			var email = System.Environment.GetEnvironmentVariable(AccountSetting);
			return Task.FromResult(signedOut || string.IsNullOrEmpty(email) ? null : NewAccount(email, options.RequestsEmail, options.ServerClientId));
		}

		public Task SignOutAsync()
		{
			signedOut = true;
			return Task.CompletedTask;
		}

		internal static GoogleSignInAccount NewAccount(string email, bool requestsEmail, string serverClientId)
		{
			signedOut = false;
			// The id token is a plain local string of the email and a GUID, not a token signed by
			// Google.
			return new GoogleSignInAccount(requestsEmail ? email : null, serverClientId == null ? null : $"google:{email}:{Guid.NewGuid():N}");
		}
	}

	public class GoogleSignInAccount : Java.Lang.Object
	{
		public GoogleSignInAccount(string email, string idToken)
		{
			Email = email;
			IdToken = idToken;
		}

		public string Email { get; }
		public string IdToken { get; }
	}

	public class GoogleSignInResult : Java.Lang.Object
	{
		public GoogleSignInResult(GoogleSignInAccount account)
		{
			SignInAccount = account;
		}

		public bool IsSuccess => SignInAccount != null;
		public GoogleSignInAccount SignInAccount { get; }
	}

	/// <summary>The account chooser: picks the device's account at once, or cancels when the device has none.</summary>
	[Activity]
	public class GoogleSignInActivity : Activity
	{
		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			var email = System.Environment.GetEnvironmentVariable(GoogleSignInClient.AccountSetting);
			if (string.IsNullOrEmpty(email))
			{
				SetResult(Result.Canceled);
			}
			else
			{
				var account = GoogleSignInClient.NewAccount(email,
					Intent.GetBooleanExtra(GoogleSignInClient.RequestsEmailExtra, false),
					Intent.GetStringExtra(GoogleSignInClient.ServerClientIdExtra));
				var data = new Intent();
				data.PutExtra(GoogleSignInClient.EmailExtra, account.Email);
				data.PutExtra(GoogleSignInClient.IdTokenExtra, account.IdToken);
				SetResult(Result.Ok, data);
			}
			Finish();
		}
	}
}

namespace Android.Gms.Auth.Api
{
	using Android.Gms.Auth.Api.SignIn;

	public static class Auth
	{
		public static IGoogleSignInApi GoogleSignInApi { get; } = new GoogleSignInApiImpl();

		class GoogleSignInApiImpl : IGoogleSignInApi
		{
			public GoogleSignInResult GetSignInResultFromIntent(Intent data)
			{
				if (data == null) return null;
				var email = data.GetStringExtra(GoogleSignInClient.EmailExtra);
				var idToken = data.GetStringExtra(GoogleSignInClient.IdTokenExtra);
				return new GoogleSignInResult(email == null && idToken == null ? null : new GoogleSignInAccount(email, idToken));
			}
		}
	}

	public interface IGoogleSignInApi
	{
		GoogleSignInResult GetSignInResultFromIntent(Intent data);
	}
}
