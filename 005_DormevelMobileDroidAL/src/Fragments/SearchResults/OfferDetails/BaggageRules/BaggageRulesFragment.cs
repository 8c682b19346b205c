/*
 * Shows the baggage rules screen: a toolbar with an Up arrow, a title from the view model, and a
 * web view that loads a bundled HTML page. After the layout is inflated, OnViewCreated looks up
 * the views, installs the toolbar as the activity's action bar, and fills in the title and page.
 * Pressing the Up arrow is passed to the activity as a back press.
 */
using Android.Views;

using AndroidX.AppCompat.App;

using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.ExtraDetails;
using Dormevel.Mobile.Droid.AL.Fragments.Utils.InsetAppliers;

using Android.OS;
using Dormevel.Mobile.Droid.AL.Utils;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.OfferDetails.BaggageRules
{
    public class BaggageRulesFragment : Common.BaseFragment<StandardBaggageRulesViewModel>
    {
        private AndroidX.AppCompat.Widget.Toolbar _toolbar;
        private Android.Widget.TextView _txtTitle;
        private Android.Webkit.WebView _webPageHtmlContent;

        /// <summary>
        /// Takes no arguments and sets no bundle, so the fragment gets its data only through
        /// ViewModel.
        /// </summary>
        public static BaggageRulesFragment NewInstance()
        {
            var fragment = new BaggageRulesFragment();

            return fragment;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Without this the Up arrow enabled in SetupAppBar would never reach
            // OnOptionsItemSelected.
            HasOptionsMenu = true;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return inflater.Inflate(Resource.Layout.fragment_baggage_rules, container, false);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // Must run first, because SetupAppBar and the next two lines read the fields it sets.
            RegisterElements();
            SetupAppBar();
            _txtTitle.Text = ViewModel.ScreenTitle;
            // The page content comes from the app's asset folder, not from the view model; only
            // the title changes with the view model.
            _webPageHtmlContent.LoadUrl("file:///android_asset/baggage-rules.html");
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                // Home is the id the action bar gives the Up arrow enabled in SetupAppBar.
                case Android.Resource.Id.Home:
                    {
                        Activity.OnBackPressed();
                        return true;
                    }
            }

            return base.OnOptionsItemSelected(item);
        }

        protected override ViewOffsetInfo[] GetViewOffsetsInfo()
        {
            // Only the app bar takes a window-inset offset: a margin in the first offset slot and
            // none in the second.
            return new ViewOffsetInfo[] {
                new ViewOffsetInfo(Resource.Id.appbar, InsetApplier.OffsetType.Margin, InsetApplier.OffsetType.None)
            };
        }

        private void RegisterElements()
        {
            _toolbar = View.FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.appbar);
            _txtTitle = View.FindViewById<Android.Widget.TextView>(Resource.Id.txt_pageTitle);
            _webPageHtmlContent = View.FindViewById<Android.Webkit.WebView>(Resource.Id.web_page_html_content);
        }

        private void SetupAppBar()
        {
            // Only an AppCompatActivity has a support action bar; under any other host the toolbar
            // stays unattached and no Up arrow appears.
            if (Activity is AppCompatActivity activity)
            {
                activity.SetSupportActionBar(_toolbar);
                activity.SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                activity.SupportActionBar.SetDisplayShowHomeEnabled(true);
                activity.SupportActionBar.SetDisplayShowTitleEnabled(false);
            }
        }
    }
}
