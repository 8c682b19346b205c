/*
 * Tabbed trips prompt driven by a view model for a user without an email. The auth button in the
 * empty state calls the view model's OnAuthButtonTap, and the layout matches the base one.
 */
using Android.OS;
using Android.Views;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.Subscriber;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SubscriberWithEmail;
using Dormevel.Mobile.Droid.AL.Fragments.Common;
using JetBrains.Annotations;

namespace Dormevel.Mobile.Droid.AL.Fragments.SignInLessPrompt
{
	public class TripsWithoutEmailFragment : BaseTabbedSignInLessFragment<TripsWithoutEmailViewModel>
	{
		public override View OnCreateView(LayoutInflater inflater, ViewGroup? container, Bundle? savedInstanceState)
		{
			_rootView = inflater.Inflate(Resource.Layout.fragment_tabbed_sign_in_less, container, false);
			return _rootView;
		}

		public static TripsWithoutEmailFragment NewInstance()
		{
			return new TripsWithoutEmailFragment();
		}

		protected override void AuthButtonClick()
		{
			ViewModel.OnAuthButtonTap();
		}
	}
}
