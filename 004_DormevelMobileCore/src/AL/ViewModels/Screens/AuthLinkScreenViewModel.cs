/*
 * Holds the state of the account-linking PIN screen. After the base ViewCreated step runs, it
 * copies the email, maximum tries and user model from the navigation parameter into public fields,
 * and it formats the header text around that email.
 */
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using System;
using Dormevel.Mobile.Core.Utils.WebClient;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens
{
	public class AuthLinkScreenViewModel : BaseAuthScreenViewModel<AccountLinkingNavigationParameter>
	{
		public string HeaderMessage
		{
			get
			{
				return string.Format(Resources.AppStrings.Auth_Link_Header, Email);
			}
		}

		public string PinPlaceholder { get { return Resources.AppStrings.Auth_Link_PinFld_Placeholder; } }

		public string ConfirmPinBtnTitle
		{
			get { return Resources.AppStrings.Auth_Link_ConfirmBtn_Title.ToUpper(); }
		}

		public string Email;
		public int MaxTriesNumber;
		public BL.Auth.Models.AuthenticationUserModel AuthUserModel;
		public int FailedAttemptsVerifyPin { get; set; }

		public AuthLinkScreenViewModel(IAuthenticationManager authManager) : base(authManager)
		{
		}

		public override void ViewCreated()
		{
			base.ViewCreated();
			ParseNavigationParam();
		}

		/// <summary>
		/// A null parameter leaves Email null and MaxTriesNumber 0, so the header is formatted with
		/// an empty email.
		/// </summary>
		private void ParseNavigationParam()
		{
			var param = NavigationParameter;

			if (param == null)
				return;

			Email = param.Email;
			MaxTriesNumber = param.MaxTriesNumber;
			AuthUserModel = param.AuthUserModel;
		}
	}
}
