/*
 * Navigation data for auth screens: a rationale text and an analytics source code.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.Auth.Navigation
{
	public class AuthScreenNavigationParameter
	{
		public string AuthScreenRationale;
		public string AnalyticsScreenSourceCode;
	}
}
