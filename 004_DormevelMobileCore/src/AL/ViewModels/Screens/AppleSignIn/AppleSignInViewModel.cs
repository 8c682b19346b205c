using System;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.Resources;
using BRIRIBEX.Web.ApiMessaging.Messages;
using Newtonsoft.Json;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.AppleSignIn
{
	/// <summary>
	/// Sign in with Apple in a web view: opens Apple's authorization page, keeps Apple's and the
	/// API's hosts inside the view, and reads the result from the page the API shows at the
	/// redirect URI. The result goes to the AppleCustom provider, then the screen closes.
	/// </summary>
	public class AppleSignInViewModel : BaseScreenViewModel, IHostnameDecider
	{
		private const string AuthorizationUri = "https://appleid.apple.com/auth/authorize";

		private bool _finished;

		public string CancelButtonTitle => AppStrings.Cancel;

		public string GetAuthenticationUri()
		{
			return $"{AuthorizationUri}?client_id={Uri.EscapeDataString(GlobalConstants.Apple.SignInRequestClientId)}" +
				$"&redirect_uri={Uri.EscapeDataString(GlobalConstants.Apple.SignInRedirectUri)}" +
				"&response_type=code%20id_token&scope=name%20email&response_mode=form_post";
		}

		public bool CanProceedWith(string hostname)
		{
			return string.Equals(hostname, new Uri(AuthorizationUri).Host, StringComparison.OrdinalIgnoreCase)
				|| string.Equals(hostname, GlobalConstants.Apple.RedirectDomainName, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// The redirect page carries only the result JSON, so it stays hidden.
		/// </summary>
		public bool WebViewVisible(string url)
		{
			return !IsRedirectUrl(url);
		}

		public void OnPageLoaded(string url, string pageContent)
		{
			if (!IsRedirectUrl(url))
				return;

			AppleSignInFinished result;
			try
			{
				var response = JsonConvert.DeserializeObject<AppleSignInResponse>(pageContent ?? string.Empty);
				result = string.IsNullOrEmpty(response?.AuthorizationCode)
					? new AppleSignInFinished(AppleSignInFinished.Status.Error, response)
					: new AppleSignInFinished(AppleSignInFinished.Status.Success, response);
			}
			catch (Exception ex)
			{
				Logger.Error(nameof(AppleSignInViewModel), ex.Message, ex);
				result = new AppleSignInFinished(AppleSignInFinished.Status.Error, exception: ex);
			}

			Finish(result);
		}

		public void OnCancelClick()
		{
			Finish(new AppleSignInFinished(AppleSignInFinished.Status.Cancelled));
		}

		private void Finish(AppleSignInFinished result)
		{
			if (_finished)
				return;
			_finished = true;

			var resultSetter = IoCContainer.Resolve<IAuthenticationProviderFactory>()
				.GetProvider(AuthenticationSocialNetwork.AppleCustom) as IAppleCustomSignInResultSetter;
			resultSetter?.SetResult(result);

			NavigateBack();
		}

		private static bool IsRedirectUrl(string url)
		{
			return url != null && url.StartsWith(GlobalConstants.Apple.SignInRedirectUri, StringComparison.OrdinalIgnoreCase);
		}
	}
}
