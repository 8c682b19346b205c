/*
 * Hosts the search wizard's fragments in a single container, starting with the location input
 * step. The enter transition is postponed at creation. Back navigation first unwinds the fragment
 * back stack and only then finishes the activity with its exit transition.
 */
namespace Dormevel.Mobile.Droid.AL.Screens
{
    using Android.App;
    using Android.Content.PM;
    using Android.OS;
    using Android.Views;
    using Android.Widget;
    using AndroidX.Fragment.App;
    using Core.Utils;
    using Fragments.SearchWizard;
    using View = Android.Views.View;

    [Activity(Theme = "@style/DormevelSearchWidgetContainer", ScreenOrientation = ScreenOrientation.Portrait)]
    public class SearchWizardActivity : BaseActivity
    {
        private FrameLayout _fragmentContainer;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_search_wizard);

            // Holds the activity's enter transition until StartPostponedEnterTransition is called
            // for this activity.
            AndroidX.Core.App.ActivityCompat.PostponeEnterTransition(this);
            RegisterElements();
            InitFragment();
        }

        public override void OnBackPressed()
        {
            // With entries on the back stack, back pops one wizard step; with none left, the
            // activity finishes and runs its exit transition.
            if (SupportFragmentManager.BackStackEntryCount > 0)
                SupportFragmentManager.PopBackStack();
            else
                AndroidX.Core.App.ActivityCompat.FinishAfterTransition(this);
        }

        private void RegisterElements()
        {
            _fragmentContainer = FindViewById<FrameLayout>(Resource.Id.fragment_container);
        }

        private void InitFragment()
        {
            var fragmentTransaction = SupportFragmentManager.BeginTransaction();
            // The fragment is added without AddToBackStack, so the first step is the root:
            // pressing back on it finishes the activity instead of emptying the container.
            fragmentTransaction.Add(_fragmentContainer.Id, GetCurrentFragment());
            fragmentTransaction.Commit();
        }

        private AndroidX.Fragment.App.Fragment GetCurrentFragment()
        {
            return LocationInputFragment.NewInstance();
        }
    }
}
