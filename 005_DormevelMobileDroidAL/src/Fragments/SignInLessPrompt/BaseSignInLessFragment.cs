/*
 * Base for the sign-in-less prompt screens. OnViewCreated runs three overridable hooks in a fixed
 * order: find views, set texts, then attach handlers. OnDestroy detaches handlers before the base
 * teardown runs. Every hook is empty by default; the search action forwards to the view model's
 * OpenSearchForm, while the auth action does nothing unless a subclass overrides it.
 */
using Android.Content.Res;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.ViewPager.Widget;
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
	public abstract class BaseSignInLessFragment<VMType> : BasePageFragment<VMType> where VMType : BasePromptViewModel
	{
		protected View _rootView;

		public override void OnViewCreated(View? view, Bundle? savedInstanceState)
		{
			base.OnViewCreated(view, savedInstanceState);

			// Elements are found first so that the text and event hooks, which run next, can reach
			// the views.
			RegisterElements();
			TranslateView();
			RegisterEvents();
		}

		public override void OnDestroy()
		{
			UnregisterEvents();
			base.OnDestroy();
		}

		protected virtual void RegisterElements()
		{
		}

		protected virtual void RegisterEvents()
		{
		}

		protected virtual void UnregisterEvents()
		{
		}

		protected virtual void TranslateView()
		{
		}

		protected virtual void AuthButtonClick()
		{
		}

		protected virtual void SearchButtonClick()
		{
			ViewModel.OpenSearchForm();
		}
	}
}
