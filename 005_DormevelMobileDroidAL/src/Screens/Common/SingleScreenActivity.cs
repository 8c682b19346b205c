/*
 * Hosts a single fragment whose class name comes from the launching Intent. All of the Intent
 * extras are passed on to that fragment as its arguments. The fragment is placed into the
 * containerContent view of a shared layout.
 */
using Android.App;
using Android.OS;

using Dormevel.Mobile.Droid.AL.Utils;
using Fragment = AndroidX.Fragment.App.Fragment;
using FragmentTransaction = AndroidX.Fragment.App.FragmentTransaction;

namespace Dormevel.Mobile.Droid.AL.Screens.Common
{
    [Activity(Theme = "@style/DormevelTheme", WindowSoftInputMode = Android.Views.SoftInput.StateHidden, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class SingleScreenActivity : BaseActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.Activity_SingleScreen);
            InitView();
        }

        private void InitView()
        {
            string fragmentName = Intent.GetStringExtra(AppConstants.ExtrasId.SingleScreenFragmentName);
            string navigationParameter = Intent.GetStringExtra(AppConstants.ExtrasId.NavigationParameter);
            // Without a fragment class name there is nothing to show, so the activity navigates
            // back straight away.
            if (string.IsNullOrEmpty(fragmentName))
            {
                OnBackPressed();
                return;
            }

            // The fragment is created by class name through the FragmentFactory. The name must be
            // a fully qualified fragment class that the activity's ClassLoader can load.
            Fragment fragment = SupportFragmentManager.FragmentFactory.Instantiate(ClassLoader, fragmentName);
            fragment.Arguments = Intent.Extras;

            FragmentTransaction transaction = SupportFragmentManager.BeginTransaction();
            // Replace puts this fragment in place of whatever is already in the container.
            transaction.Replace(Resource.Id.containerContent, fragment).Commit();
        }
    }
}
