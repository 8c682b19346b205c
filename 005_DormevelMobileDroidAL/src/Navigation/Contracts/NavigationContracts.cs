/*
 * Navigation contracts covering back navigation, swapping and reading fragments in indexed pages,
 * selecting a page, managing the fragment stack, showing menus and starting activities by type.
 */
using System;
using System.Threading.Tasks;
using AndroidX.Fragment.App;
using Android.Content;
using Android.Views;

namespace Dormevel.Mobile.Droid.AL.Navigation.Contracts
{
	public interface IBackNavigator
	{
		void DoBackNavigation();
	}

	internal interface IPageContentActivator
	{
		void ReplaceContentInPage(int pageIndex, Fragment fragment);

		int GetCurrentPageIndex();

		Fragment GetCurrentPageFragment(int pageIndex);
	}

	internal interface IPageSelector
	{
		/// <summary>
		/// The flag defaults to false, so callers that leave it out pass false.
		/// </summary>
		void SelectPage(int pageIndex, bool avoidQuickFingersCheck = false);
	}

	public interface IFragmentsStackManager
	{
		/// <summary>
		/// Returns a Task, so callers should await it before relying on the stack's new state.
		/// </summary>
		Task RemovePreviousScreensFromStack();

		Fragment GetCurrentTopFragment();

		Fragment GetMainRootFragment();

		void PlaceFragmentOnTop(Fragment fragment);

		void SimulateBackToFragment(Fragment fragment);

		string GetFragmentBacksStackTag(Fragment fragment);

		bool IsTagRelatedToFragment(Fragment fragment, string tag);
	}

	public interface IMenuActivator
	{
		void ShowMenu(int menuResourceId);

		void HideMenu();
	}

	public interface IMenuViewProvider
	{
		View ViewToPoint { get; }
	}

	public interface IActivityActivator
	{
		void CustomStartActivity(Type activityType, Intent intent);
	}
}
