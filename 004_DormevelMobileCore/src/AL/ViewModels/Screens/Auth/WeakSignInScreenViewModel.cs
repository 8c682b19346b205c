/*
 * Backs the sign-in screen for a remembered weak account. The account comes from the
 * authentication manager, and the email, greeting, social button title and auth types are derived
 * from it. Each of these falls back to empty text or Undefined when any part of the account is
 * missing. Choosing restore password navigates onward with the account's email.
 */
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.Auth.Navigation;
using Dormevel.Mobile.Core.BL.Data.Models;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using BRIRIBEX.Web.ApiMessaging.Messages;
using Dormevel.Mobile.Core.Utils;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.Auth
{
	public class WeakSignInScreenViewModel : BaseAuthScreenViewModel<AuthScreenNavigationParameter>
	{
		private Account _weakUserModel;
		/// <summary>
		/// Cached after the first non-null read; while WeakSignInAccount is null, each access asks
		/// the manager again.
		/// </summary>
		public Account UserModel => _weakUserModel ?? (_weakUserModel = _authManager.WeakSignInAccount);

		public string Email => UserModel?.Username ?? string.Empty;

		public string UserGreetingText => string.Format(AppStrings.WeakSignIn_UserGreeting_Text, UserModel?.UserProfile?.UserInfo?.FirstName ?? string.Empty);

		/// <summary>
		/// When isRationaleText is set, the rationale passed in the navigation parameter is shown
		/// instead of the default login text.
		/// </summary>
		public string SignInRationale => isRationaleText ? NavigationParameter.AuthScreenRationale : AppStrings.WeakSignIn_Login_Text;

		public string ChangeBtnTitle => AppStrings.WeakSignIn_Change_Text;

		public string NotUserText => string.Format(AppStrings.WeakSignIn_NotUser_Text, UserModel?.UserProfile?.UserInfo?.FirstName ?? string.Empty);

		public AuthenticationMethodType AuthType => UserModel?.AuthType ?? AuthenticationMethodType.Undefined;

		public AuthenticationSocialNetwork AuthSocialType => UserModel?.SocialNetwork ?? AuthenticationSocialNetwork.Undefined;

		public string SocialButtonTitle => GetSocialButtonTitle();

		public WeakSignInScreenViewModel(IAuthenticationManager authManager) : base(authManager)
		{

		}

		public override void OnRestorePasswordSelected()
		{
			// Passes Email, which is empty when there is no account.
			Navigator.NavigateTo(new SingleScreen(typeof(RestorePasswordEmailScreenViewModel), new RestorePasswordNavigationParameter { Email = Email }));
		}

		private string GetSocialButtonTitle()
		{
			// Google and GoogleV2 share one title, as do Apple and AppleCustom. Undefined and any
			// other value give an empty title.
			switch (AuthSocialType)
			{
				case AuthenticationSocialNetwork.Facebook:
					return FacebookBtnTitle;
				case AuthenticationSocialNetwork.Google:
				case AuthenticationSocialNetwork.GoogleV2:
					return GoogleBtnTitle;
				case AuthenticationSocialNetwork.Apple:
				case AuthenticationSocialNetwork.AppleCustom:
					return AppleButtonTitle;
				default:
					return string.Empty;
			}
		}
	}
}
