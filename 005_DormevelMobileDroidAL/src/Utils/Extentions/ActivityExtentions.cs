/*
 * Starts SearchWizardActivity from an activity. On API 22 and later it uses shared-element scene
 * transitions; on earlier versions it starts the activity plainly. The three launch methods differ
 * only in which views become shared elements: the main middle run button, a view the caller passes
 * in, or the view pager title border, the tabs and the run button. Views are looked up under
 * rootView when one is given, otherwise in the activity. Transition names come from string
 * resources and pair a source view with the view that carries the same name in the launched
 * activity. SetWindowToFullScreen is a separate helper for drawing behind the system bars.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using AndroidX.Core.App;
using AndroidX.Core.Util;
using Dormevel.Mobile.Droid.AL.Screens;

namespace Dormevel.Mobile.Droid.AL.Utils.Extentions
{
    public static class ActivityExtentions
    {
        public static void LaunchSearchWizardOnButton(this Android.App.Activity fromActivity, View rootView = null)
        {
            var intent = GetIntent(fromActivity);

            // Below API 22 no transition options are built, and the activity starts without shared
            // elements.
            if (int.Parse(Build.VERSION.Sdk) >= 22)
            {
                // Each Pair links a source view to the transition name that the matching view in
                // SearchWizardActivity must use.
                var activityOptionsCompat = ActivityOptionsCompat.MakeSceneTransitionAnimation(fromActivity, new[]
                {
                    Pair.Create((Java.Lang.Object)FindViewById(fromActivity, rootView, Resource.Id.linearMainMiddleButtonRun), (Java.Lang.Object)fromActivity.Resources.GetString(Resource.String.transition_search_btn))
                });

                var options = activityOptionsCompat.ToBundle();

                fromActivity.StartActivity(intent, options);
            }
            else
            {
                fromActivity.StartActivity(intent);
            }
        }

        public static void LaunchSearchWizardOnView(this Android.App.Activity fromActivity, View view)
        {
            var intent = GetIntent(fromActivity);

            if (int.Parse(Build.VERSION.Sdk) >= 22)
            {
                // Gives the source view the same transition name that the options pass for the
                // launched activity, so both ends carry one name.
                view.TransitionName = fromActivity.Resources.GetString(Resource.String.transition_search_btn);
                var activityOptionsCompat = ActivityOptionsCompat.MakeSceneTransitionAnimation(fromActivity, view, fromActivity.Resources.GetString(Resource.String.transition_search_btn));

                var options = activityOptionsCompat.ToBundle();

                fromActivity.StartActivity(intent, options);
            }
            else
            {
                fromActivity.StartActivity(intent);
            }
        }

        /// <summary>
        /// Lets the window lay out behind the system bars and draw the system bar backgrounds
        /// </summary>
        /// <param name="window">set window object</param>
        public static void SetWindowToFullScreen(this Window window)
        {
            // API 30 and later use SetDecorFitsSystemWindows; older versions use the deprecated
            // SystemUiVisibility flags.
            if (int.Parse(Build.VERSION.Sdk) >= 30)
            {
                window.SetDecorFitsSystemWindows(false);
            }
            else
            {
                // Toggles the stable and full-screen layout flags of the SystemUiVisibility
                var uiOptions = (int)window.DecorView.SystemUiVisibility;
                // Because XOR toggles the flags, calling this twice on a pre-30 device restores
                // the original flags.
                uiOptions ^= (int)SystemUiFlags.LayoutStable;
                uiOptions ^= (int)SystemUiFlags.LayoutFullscreen;
                window.DecorView.SystemUiVisibility = (StatusBarVisibility)uiOptions;
            }
            // This flag is added on every API level, so the window draws the system bar
            // backgrounds itself.
            window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
        }

        public static void LaunchSearchWizardOnWidget(this Android.App.Activity fromActivity, View rootView = null)
        {
            var intent = GetIntent(fromActivity);

            if (int.Parse(Build.VERSION.Sdk) >= 22)
            {
                // The transition options are built from the three Pair objects listed below.
                var activityOptionsCompat = ActivityOptionsCompat.MakeSceneTransitionAnimation(fromActivity, new[]
                {
                    Pair.Create((Java.Lang.Object)FindViewById(fromActivity, rootView, Resource.Id.nativeWidgetContainerMiddleViewPagerTitleBorder),  (Java.Lang.Object)fromActivity.Resources.GetString(Resource.String.transition_search_view_pager)),
                    Pair.Create((Java.Lang.Object)FindViewById(fromActivity, rootView, Resource.Id.nativeWidgetContainerMainTabs),  (Java.Lang.Object)fromActivity.Resources.GetString(Resource.String.transition_tabs)),
                    Pair.Create((Java.Lang.Object)FindViewById(fromActivity, rootView, Resource.Id.linearMainMiddleButtonRun), (Java.Lang.Object)fromActivity.Resources.GetString(Resource.String.transition_search_btn))
                });

                var options = activityOptionsCompat.ToBundle();

                fromActivity.StartActivity(intent, options);
            }
            else
            {
                fromActivity.StartActivity(intent);
            }
        }

        /// <summary>
        /// Searches under the given root when there is one, and in the activity's own hierarchy
        /// otherwise.
        /// </summary>
        private static View FindViewById(this Activity activity, View rootView, int id)
        {
            return rootView != null ? rootView.FindViewById(id) : activity.FindViewById(id);
        }

        /// <summary>
        /// Every launch method targets SearchWizardActivity, with no extras.
        /// </summary>
        private static Intent GetIntent(this Android.App.Activity fromActivity)
        {
            return new Intent(fromActivity, typeof(SearchWizardActivity));
        }
    }
}
