/*
 * Turns abstract navigation points (main screen, menu, single screen, main or nested tab, dialog,
 * back targets) into Android activity starts, fragment transactions and tab switches. Each point
 * is mapped to a fragment, activity type, menu id or dialog by a ViewResolver, and then applied to
 * the app's current activity or to the shared fragment stack manager. Most fragment and dialog
 * work is posted to the main looper. Navigation parameters travel as a Bundle, either as intent
 * extras or as fragment Arguments. Back operations pop the support fragment manager's back stack,
 * and leave a web activity or other activity for MainActivity first where needed.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.Tabs;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Droid.AL.Dialogs;
using Dormevel.Mobile.Droid.AL.Fragments.Contracts;
using Dormevel.Mobile.Droid.AL.Navigation.Contracts;
using Dormevel.Mobile.Droid.AL.Screens;
using Dormevel.Mobile.Droid.AL.Utils;
using AndroidX.Fragment.App;

namespace Dormevel.Mobile.Droid.AL.Navigation
{
    public sealed class Presenter : IPresenter
    {
        private App App;
        private ILogger _logger;

        private string Caller => "Presenter";
        private ViewResolver _viewResolver;
        private IFragmentsStackManager _fragmentStackManager;
        private IEventAggregator _evetntHub;

        /// <summary>
        /// Resolved from the IoC container on first use and cached, so the container is only
        /// consulted when NavigateToMainActivity first needs the event hub.
        /// </summary>
        private IEventAggregator EvetntHub =>
            _evetntHub ?? (_evetntHub = App.IoCContainer.Resolve<IEventAggregator>());

        public Presenter(IFragmentsStackManager fragmentStackManager, ILogger logger)
        {
            // The application context is cast to App so CurrentActivity and the IoC container can
            // be reached; this cast throws if the process application is a different class.
            App = (App)Android.App.Application.Context;
            _viewResolver = new ViewResolver();
            _logger = logger;
            _fragmentStackManager = fragmentStackManager;
        }

        public Task RemovePreviousScreensFromStack()
        {
            return _fragmentStackManager.RemovePreviousScreensFromStack();
        }

        #region Show methods

        /// <summary>
        /// If another activity is on screen, this brings MainActivity forward and waits for it
        /// before hiding the keyboard there.
        /// </summary>
        public async Task Show(MainScreen mainScreen)
        {
            await NavigateToMainActivity();
            KeyboardUtils.HideKeyboard(App.CurrentActivity);
        }

        public void Show(Menu menu)
        {
            var topFragment = _fragmentStackManager.GetCurrentTopFragment() as IMenuActivator;

            // A null or 0 menu id means the resolver has no menu for this point, so nothing is
            // shown.
            var menuId = _viewResolver?.Resolve(menu);
            if (menuId.HasValue && menuId.Value != 0)
            {
                topFragment?.ShowMenu(menuId.Value);
            }

            KeyboardUtils.HideKeyboard(App.CurrentActivity);
        }

        public void Show(SingleScreen singleScreen)
        {
            // Picks one of three routes: a custom activity start, a plain activity start, or, for
            // any other presentation type, a fragment pushed onto the stack.
            var presentationType = _viewResolver.GetPresentationType(singleScreen);

            if (presentationType == PresentationType.ActivityCustom)
                ShowSignleScreenActivityCustom(singleScreen);
            else if (presentationType == PresentationType.Activity)
                ShowSignleScreenActivity(singleScreen);
            else
                ShowSignleScreenFragment(singleScreen);
        }

        public async Task Show(MainTab mainTab)
        {
            // A negative index means the tab has no main-tab slot, and the call ends without
            // navigating.
            var tabIndex = NavigationTabUtils.GetMainTabIndex(mainTab.NavigationTab);
            if(tabIndex < 0)
                return;

            var newPageContentFragment = _viewResolver?.Resolve(mainTab);
            var currentTopFragment = _fragmentStackManager.GetMainRootFragment();
            var navigationParameter = GetBundleWithNavigationParameter(mainTab.NavigationParameters);

            await ActivatePage(currentTopFragment, tabIndex, newPageContentFragment, navigationParameter);
        }

        /// <summary>
        /// Shows the parent main tab first and waits for it, so the top fragment already hosts that
        /// main tab's page before the nested page is selected inside it.
        /// </summary>
        public async Task Show(NestedTab nestedTab)
        {
            await Show(nestedTab.Main);

            var tabIndex = NavigationTabUtils.GetNestedTabIndex(nestedTab.Nested);
            if(tabIndex < 0)
                return;

            var currentTopFragment = _fragmentStackManager.GetCurrentTopFragment();
            var nestedTabContentActivator = currentTopFragment as IPageContentActivator;
            if(nestedTabContentActivator == null)
                return;

            // The nested selector is the page fragment of the main tab that is now current, not
            // the page at the nested index.
            var currentMainTabFragment = nestedTabContentActivator.GetCurrentPageFragment(nestedTabContentActivator.GetCurrentPageIndex());
            var pageSelector = currentMainTabFragment as IPageSelector;
            pageSelector?.SelectPage(tabIndex, false);
        }
        
        /// <summary>
        /// Same as ShowSignleScreenActivity, except that an activity implementing
        /// IActivityActivator starts the intent itself instead of through StartActivity.
        /// </summary>
        private void ShowSignleScreenActivityCustom(SingleScreen singleScreen)
        {
            var activityType = _viewResolver.ResolveActivityType(singleScreen);
            var context = App.CurrentActivity;
            if (activityType != null && context != null)
            {
                var intent = new Intent(context, activityType);
                intent.PutExtras(GetBundleWithNavigationParameter(singleScreen.NavigationParameters));
                if (context is IActivityActivator activitActivator)
                    activitActivator.CustomStartActivity(activityType, intent);
                else
                {
                    context.StartActivity(intent);
                }
            }
        }

        private void ShowSignleScreenActivity(SingleScreen singleScreen)
        {
            var activityType = _viewResolver.ResolveActivityType(singleScreen);
            var context = App.CurrentActivity;
            if (activityType != null && context != null)
            {
                var intent = new Intent(context, activityType);
                intent.PutExtras(GetBundleWithNavigationParameter(singleScreen.NavigationParameters));
                context.StartActivity(intent);
            }
        }

        private void ShowSignleScreenFragment(SingleScreen singleScreen)
        {
            var newFragment = _viewResolver.ResolveFragment(singleScreen);
            if(newFragment == null)
                return;
            
            var lastFragment = _fragmentStackManager.GetCurrentTopFragment();                
            // Pushing a second copy of the fragment already on top is skipped, unless the new
            // fragment owns a unique back stack tag, in which case duplicates are allowed.
            if (newFragment.GetType() == lastFragment?.GetType() && !(newFragment is IUniqueBackstackTagOwner))
                return;

            newFragment.Arguments = GetBundleWithNavigationParameter(singleScreen.NavigationParameters);

            // The fragment transaction is posted to the main thread, so it runs after this method
            // returns and may run on a later loop pass even when called from the UI thread.
            var mainHandler = new Handler(Looper.MainLooper);
            mainHandler.Post(() =>
            {
                _fragmentStackManager.PlaceFragmentOnTop(newFragment);
            });
        }

        /// <summary>
        /// Returns a task that completes once the posted work has run on the main thread, so
        /// callers such as Show(NestedTab) can await the page switch.
        /// </summary>
        private Task ActivatePage(object viewActivator, int tabIndex, Fragment fragment, Bundle navParameter)
        {
            var tsc = new TaskCompletionSource<bool>();

            var mainHandler = new Handler(Looper.MainLooper);
            mainHandler.Post(() =>
            {
                try
                {
                    if (viewActivator is IPageContentActivator pageContentActivator
                        && fragment != null)
                    {
                        var currentPageContentFragment = pageContentActivator.GetCurrentPageFragment(tabIndex);
                        // The page content is replaced only when the page is empty or holds a
                        // different fragment type; when the type already matches, the existing
                        // fragment is kept and only given the new Arguments.
                        if (currentPageContentFragment == null ||
                            currentPageContentFragment.GetType() != fragment.GetType())
                        {
                            fragment.Arguments = navParameter;
                            pageContentActivator?.ReplaceContentInPage(tabIndex, fragment);
                        }
                        else
                        {
                            currentPageContentFragment.Arguments = navParameter;
                        }

                        if(viewActivator is IPageSelector pageSelector)
                            pageSelector?.SelectPage(tabIndex);
                    }

                }
                catch (Exception ex)
                {
                    tsc.SetException(ex);
                    return;
                }
                finally
                {
                    // The finally block also runs after the catch; the IsFaulted check keeps
                    // SetResult from being called on a task that already holds the exception.
                    if (!tsc.Task.IsFaulted)
                        tsc.SetResult(true);
                }
            });

            return tsc.Task;
        }

#endregion

#region Back methods

        public async void Back(SingleScreen backToPoint)
        {
            if (App.CurrentActivity == null)
                return;

            // A web activity has no fragment back stack, so MainActivity is brought forward first
            // and the back stack search runs there.
            if (IsWebviewOpened())
            {
                await NavigateToMainActivity();
            }

            KeyboardUtils.HideKeyboard(_fragmentStackManager.GetCurrentTopFragment());
            Fragment backToFragment = _viewResolver.ResolveFragment(backToPoint);
                
            // Back stack entries are looked up by the fragment's type name, so this relies on
            // fragments being added with their type name as tag and back stack name.
            var name = backToFragment?.GetType()?.Name;
            if (!System.String.IsNullOrEmpty(name))
            {
                var fragmentManager = (App.CurrentActivity as FragmentActivity)?.SupportFragmentManager;
                if (fragmentManager != null)
                {
                    var foundFragment = fragmentManager.FindFragmentByTag(name);
                    if (foundFragment != null)
                    {
                        foundFragment.Arguments = GetBundleWithNavigationParameter(backToPoint.NavigationParameters);
                        // A flags value of 0 pops every entry above the named one but keeps that
                        // entry, so the target becomes the top screen with its new Arguments.
                        fragmentManager?.PopBackStack(name, 0);
                    }
                    else
                    {
                        backToFragment.Arguments = GetBundleWithNavigationParameter(backToPoint.NavigationParameters);
                        // When the target is not in the fragment manager, the stack manager places
                        // it as though the user had gone back to it.
                        _fragmentStackManager.SimulateBackToFragment(backToFragment);
                    }
                }
            }
        }

        public void Back(SingleScreen backToPoint, int skipSameScreens)
        {
            if (App.CurrentActivity == null)
                return;

            KeyboardUtils.HideKeyboard(_fragmentStackManager.GetCurrentTopFragment());

            Fragment backToFragment = _viewResolver.ResolveFragment(backToPoint);
            FragmentManager fm = (App.CurrentActivity as FragmentActivity)?.SupportFragmentManager;

            if(fm == null)
                return;

            var skippedScreens = 0;
            string foundFragmentTag = null;

            // Scans from the top of the back stack down. The tag of every related entry is
            // recorded, and the scan stops at match number skipSameScreens+1. Example: with
            // skipSameScreens = 1 and three related entries, the scan stops at the second one from
            // the top. With fewer matches than that, the deepest match is kept.
            for (int i = fm.BackStackEntryCount - 1; i >= 0; i--)
            {
	            string name = fm.GetBackStackEntryAt(i).Name;
                if (_fragmentStackManager.IsTagRelatedToFragment(backToFragment, name))
                {
                    foundFragmentTag = name;
                    if (skippedScreens++ == skipSameScreens)
                    {
                        break;
                    }
                }
            }

            if(foundFragmentTag == null)
                return;
            // Pops down to the chosen entry and keeps it on the stack.
            fm.PopBackStack(foundFragmentTag, 0);
        }

        public void Back(int steps)
        {
            if (App.CurrentActivity == null)
                return;
            
            var mainHandler = new Handler(Looper.MainLooper);
            mainHandler.Post(() =>
            {
                KeyboardUtils.HideKeyboard(_fragmentStackManager.GetCurrentTopFragment());
                // Each step is a separate back action: an activity implementing IBackNavigator
                // handles its own back, and otherwise one back stack entry is popped.
                for (int i = 0; i < steps; i++) 
                    PerformBack();
            });
        }

        public Task BackToRoot()
        {
            var tsc = new TaskCompletionSource<bool>();

            var mainHandler = new Handler(Looper.MainLooper);
            // The async lambda lets the navigation to MainActivity be awaited; results use
            // TrySetResult because the task may already have been completed by the early-return
            // path.
            mainHandler.Post(async () =>
            {
                try
                {
                    KeyboardUtils.HideKeyboard(_fragmentStackManager.GetCurrentTopFragment());
                    if(!(App.CurrentActivity is MainActivity))
                        await NavigateToMainActivity();
                    var fragmentManager = (App.CurrentActivity as FragmentActivity)?.SupportFragmentManager;

                    if (fragmentManager == null)
                    {
                        tsc.TrySetResult(true);
                        return;
                    }

                    if (fragmentManager.BackStackEntryCount > 0)
                    {
                        var first = fragmentManager.GetBackStackEntryAt(0);
                        // Popping inclusively up to the bottom entry, index 0, empties the whole
                        // back stack and leaves only the root content.
                        fragmentManager.PopBackStackImmediate(first.Name, (int) Android.App.PopBackStackFlags.Inclusive);
                    }
                }
                catch (Exception ex)
                {
                    tsc.SetException(ex);
                    return;
                }

                tsc.TrySetResult(true);
            });

            return tsc.Task;
        }

        #endregion

        #region Dialogs

        public void Show(DialogNavigationPoint dialog)
        {
            var mainHandler = new Handler(Looper.MainLooper);
            mainHandler.Post(() =>
            {
                var fragmentManager = (App.CurrentActivity as FragmentActivity)?.SupportFragmentManager;
                if(fragmentManager == null)
                    return;

                var targetDialogFragment = _viewResolver.ResolveDialog(dialog);
                if(targetDialogFragment == null)
                    return;

                var targetDialogFragmentType = targetDialogFragment.GetType();

                // Only the most recently added fragment is compared, so the same dialog type is
                // not stacked on itself; a matching dialog lower down does not block a new one.
                var currentFragmentType = fragmentManager.Fragments.Count > 0
                    ? fragmentManager.Fragments[fragmentManager.Fragments.Count-1].GetType()
                    : null;

                if (currentFragmentType == targetDialogFragmentType)
                    return;

                // Every dialog is added under the same tag, "dialogFragment".
                targetDialogFragment.Show(fragmentManager, "dialogFragment");
            });
        }

        #endregion

        #region DialogMethods

        public bool IsWebviewOpened()
        {
            if (App.CurrentActivity == null)
                return false;
            return App.CurrentActivity is WebActivity;
        }

        #endregion


        private void PerformBack()
        {
            var hostActivity = App.CurrentActivity as IBackNavigator;
            if (hostActivity != null) 
                hostActivity.DoBackNavigation();
            else
            {
                var fragmentManager = (App.CurrentActivity as FragmentActivity)?.SupportFragmentManager;
                if (fragmentManager == null) 
                    return;
                
                fragmentManager.PopBackStack();
            }
        }

        private async Task NavigateToMainActivity()
        {
            var currentContext = App.CurrentActivity;
            if(currentContext == null || currentContext is MainActivity)
                return;

            // ClearTop with SingleTop reuses an existing MainActivity and drops the activities
            // above it. The listener makes the await last until the activity start is signalled
            // through the event hub, and it is disposed afterwards.
            using (var activityCompletion = new ActivityCompletionListener(EvetntHub))
            {
                await activityCompletion.StartActivityWithAwaiter(typeof(MainActivity),
                    ActivityFlags.ClearTop | ActivityFlags.SingleTop, null);
            }
        }

        /// <summary>
        /// A new Bundle is built for each call, so intents and fragments never share one; how the
        /// parameter object is stored is left to ParamterPasser.
        /// </summary>
        private Bundle GetBundleWithNavigationParameter(object navigationParamter)
        {
            var extras = new Bundle();
            ParamterPasser.AppendNavigationParameter(extras, navigationParamter);
            return extras;
        }
    }
}
