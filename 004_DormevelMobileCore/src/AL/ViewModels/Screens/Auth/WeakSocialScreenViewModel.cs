/*
 * A sealed subclass that adds no members, so it behaves exactly like WeakSignInScreenViewModel
 * under its own type name.
 */
using Dormevel.Mobile.Core.AL.Localization.Contracts;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using BRIRIBEX.Web.ApiMessaging.Messages;
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.Auth
{
    public sealed class WeakSocialScreenViewModel : WeakSignInScreenViewModel
	{
        public WeakSocialScreenViewModel(IAuthenticationManager authManager) : base(authManager)
		{

		}
	}
}
