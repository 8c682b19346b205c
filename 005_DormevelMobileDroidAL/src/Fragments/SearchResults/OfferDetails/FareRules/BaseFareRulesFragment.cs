/*
 * Base for fare rules screens that show three summary panels (cancellation, date change, very
 * important) and an expandable per-airline fare details list, filled from a
 * BaseFareRulesViewModel. When the view is created, the fragment subscribes to
 * OfferDetailsFareRulesObtained on the event hub, asks the view model to load its data, and shows
 * a loader. When the event arrives, HandleEvent hides the loader and binds the panels and the list
 * on the UI thread. The subscription lasts from OnViewCreated until OnDestroyView. Subclasses only
 * fix the view model and navigation parameter types.
 */
using System;

using Android.Animation;
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;

using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.Core.Widget;
using AndroidX.RecyclerView.Widget;

using Dormevel.Mobile.Core.AL.ViewModels.EventMessages.SearchFlights;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.FareRules;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Droid.AL.Fragments.Common;
using Dormevel.Mobile.Droid.AL.Fragments.Utils.InsetAppliers;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.OfferDetails.FareRules
{
    public abstract class BaseFareRulesFragment<TViewModel, TNavParam> 
        : BaseFragment<TViewModel>, ISubscriber<OfferDetailsFareRulesObtained> 
        where TViewModel : BaseFareRulesViewModel<TNavParam>
        where TNavParam : class
    {

        private AndroidX.AppCompat.Widget.Toolbar _toolbar;
        private TextView _txtTitle;
        private NestedScrollView _scrollView;
        private TextView _txtFareDetails;
        private ConstraintLayout _cancellationLayout;
        private ConstraintLayout _datesChangeLayout;
        private ConstraintLayout _veryImportantLayout;
        private RecyclerView _detailsСontainer;
        /// <summary>
        /// Created once in OnCreate, so the same adapter instance is reattached to each recreated
        /// view in SetupFareDetailsRecyclerView.
        /// </summary>
        private FareDetailsAdapter _fareDetailsAdapter;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            _fareDetailsAdapter = new FareDetailsAdapter();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return inflater.Inflate(Resource.Layout.fragment_fare_rules, container, false);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            InitView();
            HasOptionsMenu = true;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Android.Resource.Id.Home:
                    {
                        Activity.OnBackPressed();
                        return true;
                    }
            }

            return base.OnOptionsItemSelected(item);
        }

        public override void OnDestroyView()
        {
            // Unsubscribing before the view goes away keeps HandleEvent from binding into views
            // that no longer exist.
            Unsubscribe();
            base.OnDestroyView();
        }

        public void HandleEvent(OfferDetailsFareRulesObtained message)
        {
            // The event may be raised off the UI thread, and views can only be touched on it. If
            // the fragment is detached, Activity is null and nothing is bound.
            Activity?.RunOnUiThread(() =>
            {
                Loader.Hide();

                BindTopContent();
                BindFareDetails();
            });
        }

        protected override ViewOffsetInfo[] GetViewOffsetsInfo()
        {
            // The app bar takes a margin in the first offset slot; the background layout takes one
            // in the second.
            return new ViewOffsetInfo[] {
                new ViewOffsetInfo(Resource.Id.appbar, InsetApplier.OffsetType.Margin, InsetApplier.OffsetType.None),
                new ViewOffsetInfo(Resource.Id.layout_background, InsetApplier.OffsetType.None, InsetApplier.OffsetType.Margin)
            };
        }

        private void InitView()
        {
            RegisterElements();
            SetupAppBar();
            HasOptionsMenu = true;

            // The subscription is made before InitData, so a result raised while loading is not
            // raised before the fragment listens.
            Subscribe();
            BindStaticText();
            SetupScrollViewAnimation();
            SetupFareDetailsRecyclerView();

            ViewModel.InitData();
            // The loader stays visible until HandleEvent hides it.
            Loader.Show();
        }

        private void RegisterElements()
        {
            _toolbar = View.FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.appbar);
            _txtTitle = View.FindViewById<Android.Widget.TextView>(Resource.Id.txt_pageTitle);
            _scrollView = View.FindViewById<NestedScrollView>(Resource.Id.nsv_scrollViewContainer);
            _txtFareDetails = View.FindViewById<Android.Widget.TextView>(Resource.Id.txt_fareDetails);
            _cancellationLayout = View.FindViewById<ConstraintLayout>(Resource.Id.cl_panel_cancellation);
            _datesChangeLayout = View.FindViewById<ConstraintLayout>(Resource.Id.cl_panel_dateChange);
            _veryImportantLayout = View.FindViewById<ConstraintLayout>(Resource.Id.cl_panel_veryImportant);
            _detailsСontainer = View.FindViewById<RecyclerView>(Resource.Id.rv_details_container);
        }

        private void SetupAppBar()
        {
            if (Activity is AppCompatActivity activity)
            {
                activity.SetSupportActionBar(_toolbar);
                activity.SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                activity.SupportActionBar.SetDisplayShowHomeEnabled(true);
                activity.SupportActionBar.SetDisplayShowTitleEnabled(false);
            }
        }

        private void Subscribe()
        {
            EventHub.Subscribe<OfferDetailsFareRulesObtained>(this);
        }

        private void Unsubscribe()
        {
            EventHub.Unsubscribe<OfferDetailsFareRulesObtained>(this);
        }

        private void BindStaticText()
        {
            _txtTitle.Text = ViewModel.ScreenTitle;
            _txtFareDetails.Text = ViewModel.FateDetailsTitle;
        }

        private void SetupFareDetailsRecyclerView()
        {
            _detailsСontainer.SetLayoutManager(new Common.NonScrollableLinearLayoutManager(Context));
            // With nested scrolling off, the list does not claim scroll gestures from the
            // surrounding NestedScrollView, which does the scrolling.
            _detailsСontainer.NestedScrollingEnabled = false;
            _detailsСontainer.SetAdapter(_fareDetailsAdapter);
        }

        private void SetupScrollViewAnimation()
        {
            // LayoutTransition is null unless the layout enables layout-change animation; in that
            // case size changes, such as rows expanding, are simply not animated.
            if (_scrollView.LayoutTransition != null)
            {
                _scrollView.LayoutTransition.EnableTransitionType(LayoutTransitionType.Changing);
                // Content size changes animate over 300 ms and start at once.
                _scrollView.LayoutTransition.SetDuration(LayoutTransitionType.Changing, 300);
                _scrollView.LayoutTransition.SetStartDelay(LayoutTransitionType.Changing, 0);
            }
        }

        private void BindTopContent()
        {
            BindGeneralBlock(_cancellationLayout, ViewModel.CancellationBlock);
            BindGeneralBlock(_datesChangeLayout, ViewModel.DatesChangeBlock);
            BindGeneralBlock(_veryImportantLayout, ViewModel.VeryImportantBlock);
        }

        /// <summary>
        /// Fills one summary panel and makes it visible only when its view model is non-null;
        /// otherwise the panel keeps the visibility its layout gives. Color.ParseColor throws on a
        /// string it cannot parse, so both colour values must be colour strings such as "#RRGGBB".
        /// </summary>
        private void BindGeneralBlock(ConstraintLayout generalBlock, FareRulesGeneralViewModel viewModel)
        {
            if (generalBlock == null || viewModel == null) return;

            generalBlock.Visibility = ViewStates.Visible;
            var txtTitle = generalBlock.FindViewById<TextView>(Resource.Id.txt_panel_title);
            var txtValue = generalBlock.FindViewById<TextView>(Resource.Id.txt_panel_value);
            var imgIcon = generalBlock.FindViewById<ImageView>(Resource.Id.img_panel_icon);
            var txtDescription = generalBlock.FindViewById<TextView>(Resource.Id.txt_panel_description);

            txtTitle.Text = viewModel.TitleText;
            txtValue.Text = viewModel.ValueText;
            txtDescription.Text = viewModel.DescriptionText;

            txtTitle.SetTextColor(Color.ParseColor(viewModel.TitleTextColor));
            txtValue.SetTextColor(Color.ParseColor(viewModel.ValueTextColor));

            // When ShowIcon is false, resource id 0 clears the image; otherwise the drawable is
            // looked up by IconName at run time.
            imgIcon.SetImageResource(viewModel.ShowIcon ? AL.Utils.ResourceUtils.GetResourceIdByName(Context, viewModel.IconName, AL.Utils.Enums.ResourceType.Drawable) : 0);
        }

        private void BindFareDetails()
        {
            // Replaces the list contents; SetContent also resets every row to collapsed.
            _fareDetailsAdapter.SetContent(ViewModel.FareDetails);
        }
    }
}
