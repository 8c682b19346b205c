/*
 * Puts a custom layout with a label and a badge on a tab, then shows or hides that badge;
 * InitBadgeForTab returns the badge TextView that UpdateBadge later changes.
 */
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using Google.Android.Material.Tabs;

namespace Dormevel.Mobile.Droid.AL.Fragments.Utils
{
    public static class FragmentBadgeHelper
    {
        public static TextView InitBadgeForTab(TabLayout tabLayout, int position)
        {
            var tab = tabLayout.GetTabAt(position);
            tab.SetCustomView(Resource.Layout.layout_tab_icon);
            // The custom view replaces the tab's default look, so the tab's text is copied into
            // its label.
            tab.CustomView.FindViewById<TextView>(Resource.Id.tabItemText).Text = tab.Text;
            return tab.CustomView.FindViewById<TextView>(Resource.Id.txtTabBadge);
        }
        
        public static void UpdateBadge(FragmentActivity activity, TextView textView, string badgeText)
        {
            // Null text leaves the badge untouched while an empty string hides it; a destroyed
            // activity is skipped because the update is posted through its UI thread.
            if (textView == null || badgeText == null)
                return;

            if (activity == null || activity.IsDestroyed)
                return;
            
            activity.RunOnUiThread(() =>
            {
                if (string.Empty.Equals(badgeText))
                    textView.Visibility = ViewStates.Invisible;
                else
                {
                    textView.Text = badgeText;
                    textView.Visibility = ViewStates.Visible;
                }
            });
        }
    }
}
