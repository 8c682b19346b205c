/*
 * Tabbed trips prompt driven by a view model for a user with an email. It reuses the shared tabbed
 * layout and sends the empty state's auth button to the view model's OnAuthButtonTap.
 */
using Android.OS;
using Android.Views;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SignInLessPrompt;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SubscriberWithEmail;
using Dormevel.Mobile.Droid.AL.Fragments.Common;
using Dormevel.Mobile.Droid.AL.Fragments.SignInLessPrompt;
using JetBrains.Annotations;

namespace Dormevel.Mobile.Droid.AL.Fragments.SubscriberWithEmail
{
	public class TripsWithEmailFragment : BaseTabbedSignInLessFragment<TripsWithEmailViewModel>
	{
		public override View OnCreateView(LayoutInflater inflater, ViewGroup? container, Bundle? savedInstanceState)
		{
			_rootView = inflater.Inflate(Resource.Layout.fragment_tabbed_sign_in_less, container, false);
			return _rootView;
		}

		public static TripsWithEmailFragment NewInstance()
		{
			return new TripsWithEmailFragment();
		}

		protected override void AuthButtonClick()
		{
			ViewModel.OnAuthButtonTap();
		}
	}
}
