/*
 * Base screen for an itinerary's details. It binds a view model's value tag, confidence banner,
 * toolbar colours, header banners and offer rows into abstract views that subclasses supply.
 * OnViewCreated sets up the app bar, a RecyclerView with the adapter from GetAdapter, and the
 * event subscriptions. It then either binds at once or, on first use, asks the view model to
 * InitData. The loaded data arrives as a TDataEvent through the event hub, and HandleEvent
 * schedules the bind on the main thread. The favourite menu item is styled from the view model and
 * shows an interim icon while a toggle is awaited.
 */
using System;
using Android.App;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Core.Content;
using AndroidX.RecyclerView.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.Screens;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.ValueTags;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Droid.AL.Fragments.Common;
using Dormevel.Mobile.Droid.AL.Fragments.SearchResults.OfferDetails;
using Dormevel.Mobile.Droid.AL.Tooltip;
using Dormevel.Mobile.Droid.AL.Tooltip.Content;
using Dormevel.Mobile.Droid.AL.Utils;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;
using Google.Android.Material.AppBar;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.ItineraryDetails
{
    public abstract class BaseItineraryDetailsFragment<TViewModel, TConfidenceBanner, TNavParam, TTranslator, TDataEvent> : BaseFragment<TViewModel>, ISubscriber<TDataEvent> where TViewModel : BaseItineraryDetailsViewModel<TConfidenceBanner, TNavParam, TTranslator> where TConfidenceBanner : ConfidenceViewModel where TTranslator : OfferDetailsTranslator where TDataEvent : EventMessage where TNavParam : class
    {
        /// <summary>
        /// Background images for the value tag, chosen in StyleValueTagAsAlternative: blue in the
        /// normal style and orange for alternative dates.
        /// </summary>
        private int _valueTagBlueClouds => Resource.Drawable.tag_clouds_blue;
        private int _valueTagOrangeClouds => Resource.Drawable.tag_clouds_orange;

        /// <summary>
        /// HandleEvent sets this once the view model has delivered data, so InitAndRebindData can
        /// bind directly on a recreated view instead of calling InitData again.
        /// </summary>
        private bool _isViewModelInitiated = false;

        /// <summary>
        /// Resolved once in OnCreate from colour resources and reused by SetupToolbar and
        /// StyleValueTagAsAlternative.
        /// </summary>
        private Color _blueColor;
        private Color _orangeColor;
        private Color _lightRedColor;

        /// <summary>
        /// Null until OnCreateOptionsMenu runs, which is why both favourite binding methods return
        /// early on null.
        /// </summary>
        protected IMenuItem _favoriteMenuItem;
        protected LinearLayoutManager _layoutManager;
        protected OfferDetailsAdapter _adapter;

        /// <summary>
        /// Subclasses supply these views, and InitView and the binding methods read them, so they
        /// must be assigned by the time OnViewCreated calls InitView.
        /// </summary>
        public abstract AppBarLayout AppBar { get; set; }
        public abstract AndroidX.AppCompat.Widget.Toolbar ToolBar { get; set; }
        public abstract TextView TxtToolbarTitle { get; set; }
        public abstract ProgressBar ProgressBar { get; set; }
        public abstract ImageView ImgCheckmark { get; set; }
        public abstract TextView TxtConfidenceTitle { get; set; }
        public abstract AndroidX.ConstraintLayout.Widget.ConstraintLayout LayoutValueTag { get; set; }
        public abstract ImageView ImgBackgroundValueTag { get; set; }
        public abstract ImageButton BtnValueTagInfo { get; set; }
        public abstract AndroidX.AppCompat.Widget.AppCompatTextView _txtValueTag { get; set; }
        public abstract LinearLayout LayoutValueTagLabels { get; set; }
        public abstract TextView TxtValueTagMultiline { get; set; }
        public abstract TextView TxtValueTagWasPrice { get; set; }
        public abstract TextView TxtValueTagNewPrice { get; set; }
        public abstract AndroidX.RecyclerView.Widget.RecyclerView RecyclerView { get; set; }

        #region Lifecycle

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            _blueColor = new Android.Graphics.Color(ContextCompat.GetColor(Context, Resource.Color.bsch_blue));
            _orangeColor = new Android.Graphics.Color(ContextCompat.GetColor(Context, Resource.Color.offer_result_screen_orange));
            _lightRedColor = new Android.Graphics.Color(ContextCompat.GetColor(Context, Resource.Color.stepper_light_red));
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // Views, adapter and subscription are prepared before data is requested, so a
            // TDataEvent raised in response to InitData already has a subscriber and an adapter to
            // fill.
            InitView();
            InitAndRebindData();
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            inflater.Inflate(Resource.Menu.offer_details_menu, menu);

            _favoriteMenuItem = menu.FindItem(Resource.Id.favourite);
            // Applies the current favourite icon as soon as the item exists; later changes arrive
            // through OnViewModelPropertyChanged.
            BindFavoriteMenuItem(_favoriteMenuItem);

            base.OnCreateOptionsMenu(menu, inflater);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                // Home and favourite report the item as handled; fare rules and breakdown run
                // their action and then return whatever the base implementation returns.
                case Android.Resource.Id.Home:
                    ViewModel.NavigateBack();
                    return true;
                case Resource.Id.action_view_fare_rules:
                    ViewModel.NavigateToFareRules();
                    break;
                case Resource.Id.action_view_breakdown_screen:
                    ViewModel.ShowPriceBreakdown();
                    break;
                case Resource.Id.favourite:
                    FavoriteMenuItemClick(item);
                    return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        public override void OnResume()
        {
            base.OnResume();

            // Toolbar title and colours are reapplied on every resume as well as on every data
            // bind.
            SetupToolbar();
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();

            // Pairs with RegisterEvents in InitView, so the event hub subscription and the info
            // button handler last only as long as the view.
            UnregisterEvents();
        }

        #endregion

        #region IOnBackPressed

        public bool OnBackPressed()
        {
            // Back navigation is handed to the view model and always reported as consumed.
            ViewModel.NavigateBack();
            return true;
        }

        #endregion

        #region EventHub subscriber

        public virtual void HandleEvent(TDataEvent e)
        {
            // The bind is posted with a 300 ms delay on the main looper, so it runs on the UI
            // thread whatever thread raised the event; the flag is set at once, before that bind
            // has run.
            new Handler(Looper.MainLooper).PostDelayed(() => BindDataFromViewModel(), 300);
            _isViewModelInitiated = true;
        }

        #endregion

        protected virtual void InitView()
        {
            SetupAppBar();
            // Without this, OnCreateOptionsMenu is not called and the favourite item never exists.
            HasOptionsMenu = true;
            SetupRecyclerView();
            RegisterEvents();
            ProgressBar.Visibility = ViewStates.Gone;
        }

        protected virtual void RegisterEvents()
        {
            EventHub.Subscribe<TDataEvent>(this);
            BtnValueTagInfo.Click += ValueTagInfoButtonClick;
        }

        protected virtual void UnregisterEvents()
        {
            EventHub.Unsubscribe<TDataEvent>(this);
            BtnValueTagInfo.Click -= ValueTagInfoButtonClick;
        }

        /// <summary>
        /// Rebinds every part of the screen from the current view model state; it runs after data
        /// events and on view recreation, and subclasses extend it to bind their own views.
        /// </summary>
        protected virtual void BindDataFromViewModel()
        {
            BindValueTag();
            BindConfidence();
            SetupToolbar();
            BindHeaderBanners();
            _adapter.SetData(ViewModel.OfferDetails);
        }

        /// <summary>
        /// Called once per view from SetupRecyclerView; subclasses override it to supply a
        /// different adapter.
        /// </summary>
        protected virtual OfferDetailsAdapter GetAdapter()
        {
            return new OfferDetailsAdapter();
        }

        protected void SetupSpinner()
        {
            SetLoadingSpinnerVisible(ViewModel.IsLoading, AppStrings.OfferScreen_LoadingOfferText);
        }

        #region Presentation

        protected virtual void SetToolbarColors(Color barBgColor, Color barFgColor, Color titleColor)
        {
            // The background goes on both the toolbar and the app bar, the navigation and overflow
            // icons get barFgColor through a source-atop filter, and the title gets titleColor.
            ToolBar.SetBackgroundColor(barBgColor);
            AppBar.SetBackgroundColor(barBgColor);

            DrawableUtils.SetColorFilterCompatAtop(ToolBar.NavigationIcon, barFgColor);
            DrawableUtils.SetColorFilterCompatAtop(ToolBar.OverflowIcon, barFgColor);

            TxtToolbarTitle.SetTextColor(titleColor);
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Disables the item while the toggle is pending, so further taps cannot start a second
        /// request. The icon first shows the opposite of the current state, and the final icon is
        /// set when IsFavoriteItinerary changes. Errors are logged, and the item is re-enabled in
        /// every case.
        /// </summary>
        protected async void FavoriteMenuItemClick(IMenuItem item)
        {
            try
            {
                item.SetEnabled(false);
                BindFavoriteTransitionState(item, !ViewModel.IsFavoriteItinerary);
                await ViewModel.OnFavoriteClick();
            }
            catch (Exception ex)
            {
                Logger.Error(nameof(FavoriteMenuItemClick), ex.Message, ex);
            }
            finally
            {
                item.SetEnabled(true);
            }
        }

        #endregion

        #region Private

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            switch (propertyName)
            {
                case nameof(ViewModel.IsFavoriteItinerary):
                    // Posted to the main looper so the icon update runs on the UI thread whatever
                    // thread raised the change.
                    new Handler(Looper.MainLooper).Post(() => BindFavoriteMenuItem(_favoriteMenuItem));
                    break;
                case nameof(ViewModel.IsLoading):
                    SetupSpinner();
                    break;
            }
        }

        private void InitAndRebindData()
        {
            // Example: the first OnViewCreated finds the flag false and calls InitData; once
            // HandleEvent has run, a recreated view binds straight from the view model.
            if (_isViewModelInitiated)
                BindDataFromViewModel();
            else
                ViewModel.InitData();
        }

        private void SetupRecyclerView()
        {
            _adapter = GetAdapter();

            _layoutManager = new LinearLayoutManager(Context);

            RecyclerView.SetLayoutManager(_layoutManager);
            RecyclerView.SetAdapter(_adapter);
        }

        private void SetupAppBar()
        {
            // Only an AppCompatActivity can host the toolbar as its action bar; in any other
            // activity these settings are skipped.
            if (Activity is AppCompatActivity activity)
            {
                activity.SetSupportActionBar(ToolBar);

                var actionBar = activity.SupportActionBar;
                actionBar.SetDisplayHomeAsUpEnabled(true);
                actionBar.SetDisplayShowHomeEnabled(true);
                // The built-in title is hidden because SetupToolbar writes the title into
                // TxtToolbarTitle.
                actionBar.SetDisplayShowTitleEnabled(false);
            }
        }

        private void BindConfidence()
        {
            // The checkmark and the title share one visibility, and the text is written only when
            // the banner is visible.
            var confidence = ViewModel.BannerViewModel.Visible;

            var viewState = confidence.GetVisibilityOrGone();
            ImgCheckmark.Visibility = viewState;
            TxtConfidenceTitle.Visibility = viewState;

            if (confidence)
                TxtConfidenceTitle.Text = ViewModel.BannerViewModel.OfferBottomText;
        }

        private void SetupToolbar()
        {
            TxtToolbarTitle.Text = ViewModel.ScreenTitle;
            // Alternative dates take priority over a value tag. Alternative dates give an orange
            // bar with white icons and title, and a value tag gives a blue bar with white icons
            // and title. Otherwise the bar is white, with blue icons and a black title.
            if (ViewModel.IsAlternativeDates)
            {
                SetToolbarColors(_orangeColor, Android.Graphics.Color.White, Android.Graphics.Color.White);
            }
            else if (ViewModel.ValueTagExists)
            {
                SetToolbarColors(_blueColor, Android.Graphics.Color.White, Android.Graphics.Color.White);
            }
            else
            {
                SetToolbarColors(Android.Graphics.Color.White, _blueColor, Android.Graphics.Color.Black);
            }
            AppBar.RequestLayout();
        }

        private void BindValueTag()
        {
            // With no tag, the whole tag block is hidden and the rest of the method is skipped.
            LayoutValueTag.Visibility = ViewModel.ValueTagExists.GetVisibilityOrGone();

            if (!ViewModel.ValueTagExists)
                return;

            var tag = ViewModel.ValueTag;
            StyleValueTagAsAlternative(tag.IsAlternativeDates);
            _txtValueTag.Text = tag.TagTitle;

            // The type checks run in this order and the first match wins; a tag that matches none
            // of them leaves the label views as they were.
            if (tag is SaleOfferDetailsValueTag offerTag)
            {
                SetupValueTagLabels(TagType.Sale);

                // Example: label "Was" and value "120" give "Was 120". IndexOf finds 4, so the
                // span covers index 4 up to length 7, and only "120" is struck through.
                string wasPriceText = offerTag.PriceWasLabelTitle + " " + offerTag.PriceWasValueTitle;
                var spanText = new SpannableStringBuilder(wasPriceText);

                int index = wasPriceText.IndexOf(offerTag.PriceWasValueTitle, StringComparison.Ordinal);

                // ExclusiveInclusive also extends the strikethrough to any text later inserted at
                // the end.
                spanText.SetSpan(new StrikethroughSpan(), index, wasPriceText.Length, SpanTypes.ExclusiveInclusive);
                TxtValueTagWasPrice.SetText(spanText, TextView.BufferType.Spannable);
                TxtValueTagNewPrice.Text = offerTag.PriceCurrentValueTitle;
            }
            else if (tag is SaveMoneyOfferDetailsValueTag saveMoneyTag)
            {
                SetupValueTagLabels(TagType.Save);
                TxtValueTagMultiline.Text = saveMoneyTag.TagShortDescription;
            }
            else if (tag is BaseOfferDetailsValueTag)
            {
                SetupValueTagLabels(TagType.OnlyTag);
            }
        }

        private void StyleValueTagAsAlternative(bool alternative)
        {
            // The background image and the text colour both follow the alternative flag.
            ImgBackgroundValueTag.SetImageResource(alternative ? _valueTagOrangeClouds : _valueTagBlueClouds);

            _txtValueTag.SetTextColor(Android.Graphics.Color.ParseColor(alternative ? "#FF982A" : "#FFFFFF"));

            var bgdrawable = ContextCompat.GetDrawable(Context, Resource.Drawable.tag_title_background);

            // Mutate gives this drawable its own state, so the red filter does not tint other
            // users of the same resource; the alternative style keeps the drawable's own colours.
            if (!alternative)
                DrawableUtils.SetColorFilterCompatIn(bgdrawable.Mutate(), _lightRedColor);

            _txtValueTag.Background = bgdrawable;

            // 4 dp converted with the system display metrics, for example 8 px at density 2.0,
            // applied left and right only.
            int paddingPixel = (int)Android.Util.TypedValue.ApplyDimension(Android.Util.ComplexUnitType.Dip, 4, Android.Content.Res.Resources.System.DisplayMetrics);
            _txtValueTag.SetPadding(paddingPixel, 0, paddingPixel, 0);
        }

        private void SetupValueTagLabels(TagType tagType)
        {
            // Sale shows the was and new prices, Save shows the multiline description, and OnlyTag
            // hides the labels container entirely.
            LayoutValueTagLabels.Visibility = (tagType != TagType.OnlyTag).GetVisibilityOrGone();

            TxtValueTagWasPrice.Visibility = (tagType == TagType.Sale).GetVisibilityOrGone();
            TxtValueTagNewPrice.Visibility = (tagType == TagType.Sale).GetVisibilityOrGone();
            TxtValueTagMultiline.Visibility = (tagType == TagType.Save).GetVisibilityOrGone();
        }

        private void BindFavoriteMenuItem(IMenuItem favoriteMenuItem)
        {
            if (favoriteMenuItem == null)
                return;

            // A favourite gets the orange icon, tinted white only on alternative dates. Otherwise
            // the plain icon is tinted white when a value tag colours the bar, and blue on the
            // white bar.
            var icon = GetFavoriteIcon(ViewModel.IsFavoriteItinerary);
            if (ViewModel.IsFavoriteItinerary)
            {
                if (ViewModel.IsAlternativeDates)
                    DrawableUtils.SetColorFilterCompatIn(icon, Android.Graphics.Color.White);
            }
            else
            {
                var color = ViewModel.ValueTagExists ? Android.Graphics.Color.White : Android.Graphics.Color.ParseColor(Dormevel.Mobile.Core.GlobalConstants.Color.Blue);
                DrawableUtils.SetColorFilterCompatIn(icon, color);
            }

            favoriteMenuItem.SetIcon(icon);
        }

        private void BindFavoriteTransitionState(IMenuItem favoriteMenuItem, bool isFavorite)
        {
            if (favoriteMenuItem == null)
                return;

            // Interim icon for the requested state, tinted light grey, the Orange05Trans constant
            // or light blue instead of the final colours. BindFavoriteMenuItem replaces it when
            // IsFavoriteItinerary changes.
            var icon = GetFavoriteIcon(isFavorite);
            if (isFavorite)
            {
                if (ViewModel.IsAlternativeDates)
                    DrawableUtils.SetColorFilterCompatIn(icon, Android.Graphics.Color.LightGray);
                else
                    DrawableUtils.SetColorFilterCompatIn(icon, Android.Graphics.Color.ParseColor(Dormevel.Mobile.Core.GlobalConstants.Color.Orange05Trans));
            }
            else
            {
                var color = ViewModel.ValueTagExists ? Android.Graphics.Color.LightGray : Android.Graphics.Color.LightBlue;
                DrawableUtils.SetColorFilterCompatIn(icon, color);
            }
            favoriteMenuItem.SetIcon(icon);
        }

        private Drawable GetFavoriteIcon(bool isFavorite)
        {
            return isFavorite
                ? ContextCompat.GetDrawable(Android.App.Application.Context, Resource.Drawable.ic_menu_favourite_orange)
                : ContextCompat.GetDrawable(Android.App.Application.Context, Resource.Drawable.ic_menu_favourite);
        }

        private void BindHeaderBanners()
        {
            // Visible banners are added in a fixed order, the confidence banner before the entry
            // rules; with neither visible, the adapter receives an empty list.
            var headers = new System.Collections.ArrayList();

            if (ViewModel.BannerViewModel.Visible)
                headers.Add(ViewModel.BannerViewModel);

            if (ViewModel.EntryRulesModel.Visible)
                headers.Add(ViewModel.EntryRulesModel);

            _adapter.SetHeaderBanners(headers);
        }

        private void ValueTagInfoButtonClick(object sender, EventArgs e)
        {
            // Each click builds a new tooltip from the tag's tooltip content, anchored to the info
            // button.
            var tooltip = new Tooltip.Tooltip(BtnValueTagInfo, new HeaderDetailsView(Activity, ViewModel.ValueTag.Tooltip));
            tooltip.Show();
        }

        #endregion
    }
}
