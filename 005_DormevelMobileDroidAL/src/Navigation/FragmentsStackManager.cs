/*
 * Manages the fragment back stack of the current FragmentActivity, with every screen shown in the
 * single fragmentContainer view. New fragments replace the container's content and are pushed
 * under a tag built from their type, plus an owner-supplied suffix when there is one. Forward
 * animations come from the outgoing fragment when it implements the animation modifier contract,
 * and from default slides otherwise. Two operations clear the stack by popping inclusively from
 * its first entry: one runs posted on the main looper and only while the activity is resumed, the
 * other runs immediately before it pushes a fragment with backward animations.
 */
using System;
using System.Threading.Tasks;

using Dormevel.Mobile.Droid.AL.Dialogs;
using Dormevel.Mobile.Droid.AL.Fragments;
using Dormevel.Mobile.Droid.AL.Fragments.Contracts;
using Dormevel.Mobile.Droid.AL.Fragments.Main;
using Dormevel.Mobile.Droid.AL.Navigation.Contracts;

using Android.Content;
using Android.OS;

using AndroidX.Fragment.App;
using AndroidX.Lifecycle;

using Dormevel.Mobile.Core.Utils.Logger.Contracts;

namespace Dormevel.Mobile.Droid.AL.Navigation
{
    public class FragmentsStackManager : IFragmentsStackManager
    {
        private App _app;
        private ILogger _logger;

        private string _caller => $"FragmentsStackManager";

        /// <summary>
        /// Resolved lazily and cached; it stays null if the application object is not App, and the
        /// null-conditional callers then treat that as no activity.
        /// </summary>
        private App App => _app ??= Android.App.Application.Context as App;

        /// <summary>
        /// Resolved from the container on first use, so logging needs App to be available at that
        /// point.
        /// </summary>
        private ILogger Logger => _logger ??= App.IoCContainer.Resolve<ILogger>();

        public AndroidX.Fragment.App.Fragment GetCurrentTopFragment()
        {
            FragmentManager fragmentManager = (App?.CurrentActivity as FragmentActivity)?.SupportFragmentManager;

            if (fragmentManager == null)
                return null;

            // The top screen is whatever currently sits in the container, not the last back stack
            // entry.
            return fragmentManager.FindFragmentById(Resource.Id.fragmentContainer);
        }

        /// <summary>
        /// Completes when the posted work has run, whether or not anything was popped, so callers
        /// can await the cleared stack before they navigate.
        /// </summary>
        public Task RemovePreviousScreensFromStack()
        {
            var activity = App?.CurrentActivity as FragmentActivity;
            var fragmentManager = activity?.SupportFragmentManager;

            if (fragmentManager == null)
                return Task.CompletedTask;

            var tcs = new TaskCompletionSource<bool>();
            new Handler(Looper.MainLooper).Post(() =>
            {
                // Popping while the activity is not resumed is skipped, because state may already
                // be saved; in that case the stack is left as it is.
                if (fragmentManager.BackStackEntryCount > 0 
                && activity.Lifecycle.CurrentState.IsAtLeast(Lifecycle.State.Resumed))
                {
                    // Popping by the name of entry 0 with the inclusive flag removes that entry
                    // and everything above it, which empties the back stack.
                    var backStackEntry = fragmentManager.GetBackStackEntryAt(0);
                    fragmentManager.PopBackStackImmediate(
                        backStackEntry.Name,
                        FragmentManager.PopBackStackInclusive);
                }
                tcs.SetResult(true);
            });

            return tcs.Task;
        }

        public AndroidX.Fragment.App.Fragment GetMainRootFragment()
        {
            FragmentManager fragmentManager = (App?.CurrentActivity as FragmentActivity)?.SupportFragmentManager;

            if (fragmentManager == null)
                return null;

            // Finds the main screen by a tag equal to its bare type name, which is the tag
            // GetFragmentBacksStackTag produces for a fragment without a unique tag.
            return fragmentManager.FindFragmentByTag(typeof(MainFragment).Name);
        }

        public void PlaceFragmentOnTop(AndroidX.Fragment.App.Fragment fragment)
        {
            var currentActivity = App?.CurrentActivity as FragmentActivity;
            
            if (currentActivity == null)
            {
                Logger.Warning(_caller, $"Trying to place {fragment.GetType().Name} but no activity started");
                return;
            }

            FragmentTransaction transaction = currentActivity.SupportFragmentManager.BeginTransaction();

            // The current top fragment is read before Replace so that the outgoing screen can
            // choose the transition to the incoming tag.
            var toFragmentTag = GetFragmentBacksStackTag(fragment);
            var fromFragment = GetCurrentTopFragment();
            ApplyAnimations(transaction, fromFragment, toFragmentTag);

            transaction.Replace(Resource.Id.fragmentContainer, fragment, toFragmentTag);
            transaction.AddToBackStack(toFragmentTag);
            // Commit is asynchronous, so GetCurrentTopFragment can still return the previous
            // fragment right after this call.
            transaction.Commit();
        }

        /// <summary>
        /// Makes navigation look like a return: the main fragment gets a marker argument, the whole
        /// stack is popped synchronously, and the target is pushed with backward animations.
        /// </summary>
        public void SimulateBackToFragment(AndroidX.Fragment.App.Fragment fragment)
        {
            //add fake argument to main
            var fragmentMain = GetMainRootFragment();
            if (fragmentMain != null)
                fragmentMain.Arguments = BaseFragment.PutFakeNavigationKeyValue(fragmentMain.Arguments);

            FragmentManager fragmentManager = (App?.CurrentActivity as FragmentActivity).SupportFragmentManager;

            if (fragmentManager.BackStackEntryCount > 0)
            {
                var backStackEntry = fragmentManager.GetBackStackEntryAt(0);
                fragmentManager.PopBackStackImmediate(
                    backStackEntry.Name,
                    FragmentManager.PopBackStackInclusive);
            }

            FragmentTransaction transaction = (App?.CurrentActivity as FragmentActivity).SupportFragmentManager.BeginTransaction();

            var toFragmentTag = GetFragmentBacksStackTag(fragment);
            ApplyDefaultBackwardAnimations(transaction);
            transaction.Replace(Resource.Id.fragmentContainer, fragment, toFragmentTag);
            transaction.AddToBackStack(toFragmentTag);
            transaction.Commit();
        }

        /// <summary>
        /// For example, a fragment of type DetailsFragment whose BackStackTag is 42 gets
        /// "DetailsFragment_42"; without the interface it gets "DetailsFragment".
        /// </summary>
        public string GetFragmentBacksStackTag(AndroidX.Fragment.App.Fragment fragment)
        {
            var uniqueTagFragment = fragment as IUniqueBackstackTagOwner;
            if (uniqueTagFragment != null)
                return $"{fragment.GetType().Name}_{uniqueTagFragment.BackStackTag}";

            return $"{fragment.GetType().Name}";
        }

        public bool IsTagRelatedToFragment(AndroidX.Fragment.App.Fragment fragment, string tag)
        {
            // A case-insensitive prefix test, so "DetailsFragment_42" and "detailsfragment" both
            // match a DetailsFragment instance.
            return tag.StartsWith(fragment.GetType().Name, System.StringComparison.OrdinalIgnoreCase);
        }

        private void ApplyAnimations(FragmentTransaction transaction, AndroidX.Fragment.App.Fragment fromFragment, string toFragmentTag)
        {
            var fromPageContract = fromFragment as IFragmentTransactionAnimationModifier;

            if (fromPageContract != null)
            {
                // The outgoing fragment receives ApplyDefaultAnimations as a callback, so it can
                // fall back to the defaults. If it throws, the error is logged and the transaction
                // goes on with whatever animations were set.
                try
                {
                    //transition animation is applied from fromFragment (custom or default provided as callback)
                    fromPageContract.ModifyToNextScreenTransition(transaction, toFragmentTag, ApplyDefaultAnimations);
                }
                catch (Exception ex)
                {
                    Logger.Error(_caller + ".ApplyAnimations()", ex.Message, ex);
                }
            }
            else
                ApplyDefaultAnimations(transaction);
        }

        private void ApplyDefaultAnimations(FragmentTransaction transaction)
        {
            if (transaction == null)
                return;

            // The arguments are enter, exit, pop enter and pop exit: the new screen slides in from
            // the right and the old one leaves to the left, and a pop reverses this.
            transaction.SetCustomAnimations(
                           Resource.Animation.slide_in_right,
                           Resource.Animation.slide_out_left,
                           Resource.Animation.slide_in_left,
                           Resource.Animation.slide_out_right);
        }

        private void ApplyDefaultBackwardAnimations(FragmentTransaction transaction)
        {
            if (transaction == null)
                return;

            // The incoming screen slides in from the left so the push looks like going back; the
            // pop animations match the forward set.
            transaction.SetCustomAnimations(
                           Resource.Animation.slide_in_left,
                           Resource.Animation.slide_out_left,
                           Resource.Animation.slide_in_left,
                           Resource.Animation.slide_out_right);
        }
    }
}
