/*
 * Tabbed trips prompt for a full-profile user, using the base layout. After the view is set up, it
 * asks the view model for the trips count. When the count arrives, it moves to the UI thread,
 * copies the view model's PromptLabelText into the cached empty state and refreshes the content.
 */
using System;
using Android.OS;
using Android.Views;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SignInLessPrompt;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SubscriberWithFullProfile;
using Dormevel.Mobile.Droid.AL.Fragments.SignInLessPrompt;

namespace Dormevel.Mobile.Droid.AL.Fragments.SubscriberWithFullProfile
{
	public class TripsWithFullProfileEmailFragment : BaseTabbedSignInLessFragment<TripsWithFullProfileEmailViewModel>
	{
		public static TripsWithFullProfileEmailFragment NewInstance()
		{
			return new TripsWithFullProfileEmailFragment();
		}

		public override async void OnViewCreated(View? view, Bundle? savedInstanceState)
		{
			base.OnViewCreated(view, savedInstanceState);

			if (ViewModel != null)
				await ViewModel.GetTripsCount().ContinueWith(_ =>
				{
					Activity?.RunOnUiThread(() =>
					{
						// The empty state is only built on the first OnResumePage. If the count
						// arrives before that, nothing is updated here, and GetEmptyState later
						// reads the current PromptLabelText itself.
						if (_emptyState != null)
						{
							_emptyState.BottomText = ViewModel.PromptLabelText;
							SetFragmentContent();
						}
					});
				});
		}

		protected override void AuthButtonClick()
		{
			ViewModel.OnAuthButtonTap();
		}
	}
}
