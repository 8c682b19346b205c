/*
 * Trips screen for users who have not signed in. It inflates the same tabbed layout that the base
 * uses and sends the empty state's auth button to the view model's OnAuthButtonTap. The search
 * button keeps the base behaviour, and NewInstance creates the fragment with no arguments.
 */
using Android.Content.Res;
using Android.OS;
using Android.Views;
using AndroidX.ViewPager.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.Screens;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SignInLessPrompt;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Droid.AL.Adapters;
using Dormevel.Mobile.Droid.AL.Fragments.Common;
using Dormevel.Mobile.Droid.AL.Fragments.EmptyState;
using Google.Android.Material.Tabs;
using JetBrains.Annotations;

namespace Dormevel.Mobile.Droid.AL.Fragments.SignInLessPrompt
{
	public class MyTripsSignInLessFragment : BaseTabbedSignInLessFragment<TripsSignInLessPromptViewModel>
	{
		public override View OnCreateView(LayoutInflater inflater, ViewGroup? container, Bundle? savedInstanceState)
		{
			_rootView = inflater.Inflate(Resource.Layout.fragment_tabbed_sign_in_less, container, false);
			return _rootView;
		}

		public static MyTripsSignInLessFragment NewInstance()
		{
			return new MyTripsSignInLessFragment();
		}

		protected override void AuthButtonClick()
		{
			ViewModel.OnAuthButtonTap();
		}
	}
}
