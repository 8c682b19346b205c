/*
 * Flexibility rebooking screen: adds an expandable special-request text field below the variants
 * and copies its text into ViewModel.SpecialRequestValue when Continue is tapped. A global layout
 * listener compares the window's visible frame with the root view height to detect the on-screen
 * keyboard. It hides the Continue button while the keyboard is up and shows it otherwise. The
 * listener is attached once after view creation, tracked by a flag, and removed in OnDestroyView.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.ScheduleChangeRebooking;
using Dormevel.Mobile.Droid.AL.Common;
using Dormevel.Mobile.Droid.AL.CustomUI;
using Dormevel.Mobile.Droid.AL.Fragments;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;

namespace Dormevel.Mobile.Droid.AL.Fragments.ScheduleChangeRebooking
{
	public sealed class FlexibilityFragment : BaseScheduleRebookingFragment<
		FlexibilityViewModel, string>
	{
		private ExpandableEditTextView _specialRequestEditText;

		/// <summary>
		/// Guards against attaching the listener twice and against removing it when it is not
		/// attached.
		/// </summary>
		private bool _keyboardListenersAtached;
		private OnGlobalLayoutListener _keyboardLayoutListener;

		public static FlexibilityFragment NewInstance()
		{
			return new FlexibilityFragment();
		}

		public override void OnViewCreated(View view, Bundle savedInstanceState)
		{
			base.OnViewCreated(view, savedInstanceState);
			AttachKeyboardListeners();
		}

		public override void OnDestroyView()
		{
			if(_keyboardListenersAtached)
			{
				// The listener is removed before the base call, while RootContainer is still
				// available.
				RootContainer.ViewTreeObserver.RemoveOnGlobalLayoutListener(_keyboardLayoutListener);
				_keyboardListenersAtached = false;
			}
			base.OnDestroyView();
		}

		public override void OnDestroy()
		{
			base.OnDestroy();
			// The listener lives from view creation to view destroy and is removed here only if it
			// is still attached.
			if(_keyboardListenersAtached)
				RootContainer.ViewTreeObserver.RemoveOnGlobalLayoutListener(_keyboardLayoutListener);
		}

		protected override void RegisterEvents()
		{
			base.RegisterEvents();
			// The field already exists by now, because AddAditionalViews runs during
			// OnViewCreated, before OnResume.
			_specialRequestEditText.OnExpand += SpecialRequest_OnExpand;
		}

		protected override void UnregisterEvents()
		{
			base.UnregisterEvents();
			_specialRequestEditText.OnExpand -= SpecialRequest_OnExpand;
		}

		protected override void AddAditionalViews()
		{
			_specialRequestEditText = new ExpandableEditTextView(Context);
			_specialRequestEditText.Bind(ViewModel.SpecialRequestTitle, ViewModel.ShowSpecialRequestField);
			// Adds 8 dp of top padding, converted to pixels for the current screen density.
			_specialRequestEditText.SetPadding(0, Context.ConvertDpToPx(8), 0, 0);
			VariantsContainer.AddView(_specialRequestEditText);
		}

		protected override void AditionalViewsProcessing()
		{
			ViewModel.SpecialRequestValue = _specialRequestEditText.Text;
		}

		private void AttachKeyboardListeners()
		{
			if (_keyboardListenersAtached)
				return;

			// The listener measures the activity's content root even though it is registered on
			// this fragment's RootContainer.
			_keyboardLayoutListener = new OnGlobalLayoutListener(
				Activity.FindViewById(Android.Resource.Id.Content).RootView);

			_keyboardLayoutListener.OnShowKeyboard = OnShowKeyboard;
			_keyboardLayoutListener.OnHideKeyboard = OnHideKeyboard;

			RootContainer.ViewTreeObserver.AddOnGlobalLayoutListener(_keyboardLayoutListener);
			_keyboardListenersAtached = true;
		}

		private void SpecialRequest_OnExpand(object sender, System.EventArgs e)
		{
			// Each expand tap flips the field's visibility flag on the view model.
			ViewModel.ShowSpecialRequestField = !ViewModel.ShowSpecialRequestField;
		}

		private void OnShowKeyboard()
		{
			ReinitContinueButtonIfNeeded();
			ContinueButton.Visibility = ViewStates.Gone;
		}

		private void OnHideKeyboard()
		{
			ReinitContinueButtonIfNeeded();
			ContinueButton.Visibility = ViewStates.Visible;
		}

		private void ReinitContinueButtonIfNeeded()
		{
			// Looks the button up again from the fragment view if the property has been cleared.
			if (ContinueButton == null)
				ContinueButton = View.FindViewById<Button>(Resource.Id.btnContinue);
		}

		class OnGlobalLayoutListener : Java.Lang.Object, ViewTreeObserver.IOnGlobalLayoutListener
		{
			private View _activityRootLayout;

			public System.Action OnHideKeyboard { get; set; }
			public System.Action OnShowKeyboard { get; set; }

			public OnGlobalLayoutListener(View activityRootLayout)
			{
				_activityRootLayout = activityRootLayout;
			}

			/// <summary>
			/// Runs on every layout pass, so exactly one of the two callbacks fires each time.
			/// </summary>
			public void OnGlobalLayout()
			{
				var rect = new Android.Graphics.Rect();
				_activityRootLayout.GetWindowVisibleDisplayFrame(rect);
				int heightDiff = _activityRootLayout.RootView.Height - rect.Height();

				// The keyboard counts as shown when more than a quarter of the root height is
				// hidden. For example, with a root of 2000 px and a visible frame of 1400 px, the
				// difference of 600 px exceeds 500, so OnShowKeyboard runs.
				var keyboardAppeared = heightDiff > 0.25 * _activityRootLayout.RootView.Height;
				if (keyboardAppeared)
					OnShowKeyboard?.Invoke();
				else OnHideKeyboard?.Invoke();
			}
		} 
	}
}
