/*
 * Tabbed prompt screen. After the base hooks find the pager and the tab strip, it builds the pager
 * adapter from the view model, links the tabs to the pager and picks a fixed or scrollable tab
 * mode. Each time the page resumes, it builds the empty-state model once, caches it and passes it
 * to a manager over the child fragments to refresh the content. The tab strip's top margin grows
 * by the system window top inset.
 */
using Android.Content.Res;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.ViewPager.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.Screens;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SignInLessPrompt;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Droid.AL.Adapters;
using Dormevel.Mobile.Droid.AL.Fragments.Common;
using Dormevel.Mobile.Droid.AL.Fragments.EmptyState;
using Dormevel.Mobile.Droid.AL.Fragments.Utils.InsetAppliers;
using Google.Android.Material.Tabs;
using JetBrains.Annotations;

namespace Dormevel.Mobile.Droid.AL.Fragments.SignInLessPrompt
{
	public abstract class BaseTabbedSignInLessFragment<TViewModel> : BaseSignInLessFragment<TViewModel>
		where TViewModel : TabbedSignInLessPromptViewModel
	{
		EmptyStateFragmentManager _emptyStateFragmentManager;

		protected Button _searchButton;

		protected EmptyStateViewModel? _emptyState;

		/// <summary>
		/// Created on first use and bound to ChildFragmentManager, so it exists only once the
		/// fragment can host children.
		/// </summary>
		EmptyStateFragmentManager EmptyStateFragmentManager =>
			_emptyStateFragmentManager ?? (_emptyStateFragmentManager = new EmptyStateFragmentManager(ChildFragmentManager));

		protected ViewPager ViewPager { get; set; }

		protected TabLayout TabLayout { get; set; }

		public override View OnCreateView(LayoutInflater inflater, ViewGroup? container, Bundle? savedInstanceState)
		{
			_rootView = inflater.Inflate(Resource.Layout.fragment_tabbed_sign_in_less, container, false);
			return _rootView;
		}

		public override void OnViewCreated(View? view, Bundle? savedInstanceState)
		{
			// The base call runs RegisterElements first, so ViewPager and TabLayout are set before
			// InitUI and SetupTabStyle use them.
			base.OnViewCreated(view, savedInstanceState);

			InitUI();
			SetupTabStyle();
		}

		public override void OnResumePage()
		{
			base.OnResumePage();
			SetFragmentContent();
		}

		protected override ViewOffsetInfo[] GetViewOffsetsInfo()
		{
			// Only the tab strip is offset: its top margin takes the top inset, and its bottom
			// edge is left alone.
			return new ViewOffsetInfo[]
			{
				new ViewOffsetInfo(Resource.Id.tabLayout, InsetApplier.OffsetType.Margin,
					InsetApplier.OffsetType.None)
			};
		}

		protected override void RegisterElements()
		{
			base.RegisterElements();
			ViewPager = View.FindViewById<ViewPager>(Resource.Id.vpSignInLessPromptTabs);
			TabLayout = View.FindViewById<TabLayout>(Resource.Id.tabLayout);
		}

		protected virtual void InitUI()
		{
			ViewPager.Adapter = new TabbedSignInLessPagerAdapter(ChildFragmentManager, ViewModel);
			// The limit equals the number of titles, so every tab page is kept alive; with 4
			// titles, up to 4 pages on each side stay loaded.
			ViewPager.OffscreenPageLimit = ViewModel.Titles.Length;
			TabLayout.SetupWithViewPager(ViewPager);
		}

		protected void SetupTabStyle()
		{
			// TabCount is filled by SetupWithViewPager in InitUI, which is why that call comes
			// first. For example, 3 tabs are fixed and fill the width, while 4 tabs scroll.
			if (TabLayout.TabCount <= 3)
			{
				TabLayout.TabGravity = TabLayout.GravityFill; //For small number of tabs
				TabLayout.TabMode = TabLayout.ModeFixed;
			}
			else
			{
				TabLayout.TabMode = TabLayout.ModeScrollable;
			}
		}

		protected virtual EmptyStateViewModel GetEmptyState()
		{
			var emptyState = new EmptyStateViewModel(ScreenType.LoginRequired);

			emptyState.Status = EmptyStateStatus.NotLoggedIn;
			emptyState.BottomButtonTap = AuthButtonClick;
			emptyState.MiddleButtonTap = SearchButtonClick;
			// The texts come from the view model through null-conditional access, so they are null
			// when no view model is set.
			emptyState.MiddleButtonText = ViewModel?.SearchButtonText;
			emptyState.MiddleText = AppStrings.TripsSignInLess_Empty_MiddleText;
			emptyState.BottomButtonText = ViewModel?.AuthButtonTitle;
			emptyState.BottomText = ViewModel?.PromptLabelText;

			return emptyState;
		}

		protected void SetFragmentContent()
		{
			// When the fragment is not attached, its child fragment manager cannot be used, so
			// nothing is refreshed.
			if (!IsAdded) return;

			// GetEmptyState runs once per instance; later resumes reuse the same object, so
			// changes made to it (as in the full-profile subclass) are kept.
			_emptyState ??= GetEmptyState();
			EmptyStateFragmentManager.RefreshContent(_emptyState);
		}
	}
}
