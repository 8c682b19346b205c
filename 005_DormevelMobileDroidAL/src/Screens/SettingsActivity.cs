/*
 * Shows app settings as a single SettingsFragment in a portrait activity. On first creation it
 * makes the window full screen and puts the fragment into the root container. The toolbar Up
 * button acts like the back button.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;
using Dormevel.Mobile.Droid.AL.Fragments.Settings;
using Android.Views;

namespace Dormevel.Mobile.Droid.AL.Screens
{
    [Activity(
        Theme = "@style/PreferencesCustom",
        NoHistory = false,
        ScreenOrientation = ScreenOrientation.Portrait
        )]
    public class SettingsActivity : BaseActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_settings);
            // On recreation the fragment manager restores the fragment itself, so adding it again
            // would stack a duplicate; full-screen setup is skipped on this path too.
            if (savedInstanceState != null) return;
            Window.SetWindowToFullScreen();
            AppendSettingsFragment();
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == global::Android.Resource.Id.Home)
            {
                OnBackPressed();
                return true;
            }
            // Items other than Up are reported as unhandled without asking the base class.
            return false;
        }

        private void AppendSettingsFragment()
        {
            SettingsFragment settingsFragment = SettingsFragment.NewInstance();
            AndroidX.Fragment.App.FragmentTransaction transaction = SupportFragmentManager.BeginTransaction();
            // Replace rather than Add, so the container never holds more than this one fragment.
            transaction.Replace(Resource.Id.activity_root_container, settingsFragment).Commit();
        }
    }
}
