using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Dormevel.Mobile.Droid.AL.Fragments.Common;
using Dormevel.Mobile.Droid.AL.Fragments.Contracts;
using Dormevel.Mobile.Droid.AL.Fragments.Main;

namespace Dormevel.Mobile.Droid.AL.Screens
{
    /// <summary>
    /// Host of the main screen: MainFragment with the bottom tabs sits at the root of the single
    /// fragment container, and every screen placed on top of it by FragmentsStackManager goes
    /// into the same container and back stack. SingleTop, so the presenter and notifications
    /// reach a running instance through OnNewIntent.
    /// </summary>
    [Activity(Theme = "@style/DormevelTheme",
        LaunchMode = LaunchMode.SingleTop,
        ScreenOrientation = ScreenOrientation.Portrait)]
    public class MainActivity : BaseActivity, IActivityNewIntentRetranslator
    {
        private IActivityNewIntentHandler _newIntentHandler;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_main);

            // After recreation the fragment manager restores MainFragment itself.
            if (savedInstanceState == null)
                AddMainFragment();
        }

        /// <summary>
        /// The new intent's extras go to the registered handler (MainFragment), which switches to
        /// the tab they name. A back-to-root request clears the screens above the main one first.
        /// </summary>
        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            Intent = intent;

            if (intent?.GetBooleanExtra(AppConstants.NavigationExtras.IntentRequsetBackToRoot, false) == true)
                PopToRoot();

            _newIntentHandler?.OnNewIntent(intent?.Extras);
        }

        /// <summary>
        /// The top screen may handle back itself; otherwise the back stack is popped, then the
        /// nested stacks of the current main page, and only on the bare main screen the activity
        /// closes.
        /// </summary>
        public override void OnBackPressed()
        {
            var topFragment = SupportFragmentManager.FindFragmentById(Resource.Id.fragmentContainer);

            if (topFragment is IOnBackPressedHandler backPressedHandler && backPressedHandler.OnBackPressed())
                return;

            if (SupportFragmentManager.BackStackEntryCount > 0)
            {
                SupportFragmentManager.PopBackStack();
                return;
            }

            if (topFragment is MainFragment && BackStackFragment.HandleBackPressed(topFragment.ChildFragmentManager))
                return;

            base.OnBackPressed();
        }

        public void SetActivityNewIntentHandler(IActivityNewIntentHandler handler)
        {
            _newIntentHandler = handler;
        }

        private void AddMainFragment()
        {
            // Tagged with its type name, so FragmentsStackManager.GetMainRootFragment finds it. It is
            // not added to the back stack, so popping everything leaves it on screen.
            SupportFragmentManager.BeginTransaction()
                .Add(Resource.Id.fragmentContainer, MainFragment.NewInstance(), nameof(MainFragment))
                .Commit();
        }

        private void PopToRoot()
        {
            if (SupportFragmentManager.BackStackEntryCount == 0)
                return;

            var first = SupportFragmentManager.GetBackStackEntryAt(0);
            SupportFragmentManager.PopBackStackImmediate(first.Name, AndroidX.Fragment.App.FragmentManager.PopBackStackInclusive);
        }
    }
}
