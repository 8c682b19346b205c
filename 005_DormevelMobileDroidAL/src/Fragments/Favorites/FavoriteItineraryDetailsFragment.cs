/*
 * Shows the details of a saved itinerary on top of the shared itinerary-details base, adding a
 * price block, a short route, cabin and passenger summary, and a proceed button. Until the view
 * model reports IsDataReady, BindDataFromViewModel falls back to SetupDefaultState, which hides
 * the price views and the summary and disables the proceed button and the toolbar menu group. Once
 * data is ready, the base bind runs and the price container, the proceed button and the
 * price-breakdown menu item are filled in. Later property changes reach
 * OnViewModelPropertyChanged, which sends each one to a small bind method on the UI thread. A
 * click on either price text opens the breakdown, and a proceed click is posted to the main looper
 * instead of being run inline.
 */
using System;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.RecyclerView.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.EventMessages;
using Dormevel.Mobile.Core.AL.ViewModels.Screens;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.FavoriteItineraryDetails;
using Dormevel.Mobile.Droid.AL.Fragments.SearchResults.ItineraryDetails;
using Dormevel.Mobile.Droid.AL.Fragments.Utils.InsetAppliers;
using Dormevel.Mobile.Droid.AL.Utils;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;
using Dormevel.Mobile.Droid.AL.Utils.ViewOutletResolver;
using Google.Android.Material.AppBar;

namespace Dormevel.Mobile.Droid.AL.Fragments.Favorites
{
    public class FavoriteItineraryDetailsFragment
        : BaseItineraryDetailsFragment<FavoriteItineraryDetailsViewModel, TrackedItnyConfidenceBannerViewModel,
            FavoriteItineraryDetailsNavigationParameter, FavoriteOfferDetailsTranslator, FavoriteItineraryDetailsObtained>
    {
        [ViewOutlet(Resource.Id.appBar)]
        public override AppBarLayout AppBar { get; set; }
        
        [ViewOutlet(Resource.Id.toolBar)]
        public override AndroidX.AppCompat.Widget.Toolbar ToolBar { get; set; }
        
        [ViewOutlet(Resource.Id.txtTitle)]
        public override TextView TxtToolbarTitle { get; set; }
        
        [ViewOutlet(Resource.Id.progressBar)]
        public override ProgressBar ProgressBar { get; set; }
        
        [ViewOutlet(Resource.Id.FavoritesItnyDetailsValueTag_imgCheckmark)]
        public override ImageView ImgCheckmark { get; set; }

        [ViewOutlet(Resource.Id.FavoritesItnyDetailsValueTag_txtTitle)]
        public override TextView TxtConfidenceTitle { get; set; }

        [ViewOutlet(Resource.Id.FavoritesItnyDetailsValueTag_layoutValueTag)]
        public override ConstraintLayout LayoutValueTag { get; set; }

        [ViewOutlet(Resource.Id.FavoritesItnyDetailsValueTag_imgBackgroundValueTag)]
        public override ImageView ImgBackgroundValueTag { get; set; }

        [ViewOutlet(Resource.Id.FavoritesItnyDetailsValueTag_btnValueTagInfo)]
        public override ImageButton BtnValueTagInfo { get; set; }

        [ViewOutlet(Resource.Id.FavoritesItnyDetailsValueTag_txtValueTag)]
        public override AppCompatTextView _txtValueTag { get; set; }

        [ViewOutlet(Resource.Id.FavoritesItnyDetailsValueTag_layoutValueTagLabels)]
        public override LinearLayout LayoutValueTagLabels { get; set; }

        [ViewOutlet(Resource.Id.FavoritesItnyDetailsValueTag_txtValueTagMultiline)]
        public override TextView TxtValueTagMultiline { get; set; }

        [ViewOutlet(Resource.Id.FavoritesItnyDetailsValueTag_txtWasPrice)]
        public override TextView TxtValueTagWasPrice { get; set; }

        [ViewOutlet(Resource.Id.FavoritesItnyDetailsValueTag_txtNewPrice)]
        public override TextView TxtValueTagNewPrice { get; set; }
        
        [ViewOutlet(Resource.Id.FavoritesItnyDetails_txtPricePerPerson)]
        public TextView TxtPricePerPerson { get; set; }
        
        [ViewOutlet(Resource.Id.FavoritesItnyDetails_txtTotalPrice)]
        public TextView TxtTotalPrice { get; set; }
        
        [ViewOutlet(Resource.Id.FavoritesItnyDetails_txtTotalPriceTitle)]
        public TextView TxtTotalPriceTitle { get; set; }
        
        [ViewOutlet(Resource.Id.FavoritesItnyDetails_txtLastKnownPriceDate)]
        public TextView TxtLastKnownPriceDate { get; set; }
        
        [ViewOutlet(Resource.Id.FavoritesItnyDetails_proceedButton)]
        public Button ProceedButton { get; set; }
        
        [ViewOutlet(Resource.Id.FavoritesItnyDetails_itnyShortInfo_txtRouteDates)]
        public TextView TxtRouteDates { get; set; }
        
        [ViewOutlet(Resource.Id.FavoritesItnyDetails_itnyShortInfo_txtCabin)]
        public TextView TxtCabin { get; set; }
        
        [ViewOutlet(Resource.Id.FavoritesItnyDetails_itnyShortInfo_txtPassenger)]
        public TextView TxtPassenger { get; set; }
        
        [ViewOutlet(Resource.Id.FavoritesItnyDetails_itnyShortInfoView)]
        public ConstraintLayout ItnyShortInfoView { get; set; }

        [ViewOutlet(Resource.Id.listItineraryDetails)]
        public override RecyclerView RecyclerView { get; set; }
        
        [ViewOutlet(Resource.Id.FavoritesItnyDetails_priceGroup)]
        public Group TotalPriceGroup { get; set; }
        
        [ViewOutlet(Resource.Id.FavoritesItnyDetails_topGrayLine)]
        public View TopGrayLine { get; set; }
        
        [ViewOutlet(Resource.Id.FavoritesItnyDetails_txtNoPriceDescription)]
        public TextView TxtNoPriceDescription { get; set; }
        
        /// <summary>
        /// Set in OnPrepareOptionsMenu and null until the menu has been prepared, so
        /// BindDataFromViewModel reaches it through a null-conditional call and leaves the item
        /// alone if binding runs first.
        /// </summary>
        private IMenuItem _priceBreakdownMenuItem;

        public static FavoriteItineraryDetailsFragment NewInstance()
        {
            return new FavoriteItineraryDetailsFragment();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            return inflater.Inflate(Resource.Layout.FragmentFavoriteItineraryDetails, container, false);
        }

        public override void OnPrepareOptionsMenu(IMenu menu)
        {
            base.OnPrepareOptionsMenu(menu);
            // Looked up again on every menu preparation, so the field follows whichever menu
            // instance was prepared last.
            _priceBreakdownMenuItem = menu.FindItem(Resource.Id.itnyDetails_price);
        }

        public override void OnResume()
        {
            base.OnResume();
            // Reapplies the busy state each time the screen resumes, so the clickability of the
            // button and price texts and the progress bar match ProceedButtonBusy.
            SetupProceedButtonSpinner();
        }

        /// <summary>
        /// Only the toolbar and the proceed container are offset: the toolbar gets a margin for the
        /// first offset type and the proceed container gets a margin for the second.
        /// </summary>
        protected override ViewOffsetInfo[] GetViewOffsetsInfo()
        {
            return
                new[]
                {
                    new ViewOffsetInfo(Resource.Id.toolBar, 
                        InsetApplier.OffsetType.Margin, InsetApplier.OffsetType.None),
                    new ViewOffsetInfo(Resource.Id.constraintLayoutProceed, 
                        InsetApplier.OffsetType.None, InsetApplier.OffsetType.Margin)
                };
        }
        
        protected override void InitView()
        {
            base.InitView();
            // Starts the screen in its not-ready state after the base setup, so prices stay hidden
            // and the proceed button stays disabled until a bind sees IsDataReady.
            SetupDefaultState();
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            // The base class handles its own properties first, and the cases below add only this
            // screen's reactions. When Activity is null, for example after the fragment is
            // detached, the null-conditional calls drop the update.
            base.OnViewModelPropertyChanged(propertyName);

            switch (propertyName)
            {
                case nameof(ViewModel.ProceedButtonTitle):
                    // Rebinds both the title and the enabled state, because BindProceedButton sets
                    // them together.
                    Activity?.RunOnUiThread(BindProceedButton);
                    break;

                case nameof(ViewModel.ItnyShortInfo):
                    Activity?.RunOnUiThread(BindShortItnyInfoView);
                    break;

                case nameof(ViewModel.ProceedButtonBusy):
                    // Not wrapped in RunOnUiThread here, because SetupProceedButtonSpinner already
                    // marshals itself onto the UI thread.
                    SetupProceedButtonSpinner();
                    break;
                
                case nameof(ViewModel.PriceBlink):
                    // The value of PriceBlink is never read, so every change notification for it
                    // plays the blink once.
                    Activity?.RunOnUiThread(BlinkPriceAction);
                    break;
            }
        }

        protected override void BindDataFromViewModel()
        {
            // Returns before the base bind, so the base only ever binds ready data, and the screen
            // goes back to its default state whenever data stops being ready.
            if (!ViewModel.IsDataReady)
            {
                SetupDefaultState();
                return;
            }
            
            base.BindDataFromViewModel();
            // Re-enables the menu group that SetupDefaultState disabled.
            ToolBar.Menu?.SetGroupEnabled(Resource.Id.menuGroup, true);
            SetupPriceContainer();
            BindProceedButton();
            // The breakdown item is shown only when the view model allows that navigation, which
            // matches the price clicks that call ShowPriceBreakdown.
            _priceBreakdownMenuItem?.SetVisible(ViewModel.CanNavigateToPriceBreakdown);
        }

        protected override void RegisterEvents()
        {
            base.RegisterEvents();

            // Both price texts share one handler, so tapping either one opens the same breakdown.
            TxtTotalPrice.Click += PriceContainerClick;
            TxtPricePerPerson.Click += PriceContainerClick;
            ProceedButton.Click += ProceedButtonClick;
        }

        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();

            // Removes exactly the handlers added in RegisterEvents, so repeated register and
            // unregister cycles never stack duplicate handlers.
            TxtTotalPrice.Click -= PriceContainerClick;
            TxtPricePerPerson.Click -= PriceContainerClick;
            ProceedButton.Click -= ProceedButtonClick;
        }

        /// <summary>
        /// Still writes the proceed title and the screen title, so the screen has its labels while
        /// it loads. The favorite item comes from the base class and may still be null, so it is
        /// reached null-conditionally.
        /// </summary>
        private void SetupDefaultState()
        {
            TotalPriceGroup.Visibility              = ViewStates.Gone;
            TxtPricePerPerson.Visibility            = ViewStates.Gone;
            ImgCheckmark.Visibility                 = ViewStates.Gone;
            TxtConfidenceTitle.Visibility           = ViewStates.Gone;
            ItnyShortInfoView.Visibility            = ViewStates.Gone;
            ProceedButton.Text                      = ViewModel.ProceedButtonTitle;
            TxtToolbarTitle.Text                    = ViewModel.ScreenTitle;
            ProceedButton.Enabled                   = false;
            _favoriteMenuItem?.SetEnabled(false);
            ToolBar.Menu?.SetGroupEnabled(Resource.Id.menuGroup, false);
        }

        private void BindShortItnyInfoView()
        {
            ItnyShortInfoView.Visibility = ViewStates.Visible;
            TxtPassenger.Text            = ViewModel.ItnyShortInfo.PassengersAmountText;
            TxtCabin.Text                = ViewModel.ItnyShortInfo.CabinText;
            TxtRouteDates.Text           = ViewModel.ItnyShortInfo.DatesText;

            // The gray line shows only when no value tag exists; for example, ValueTagExists false
            // gives Visible and true gives Gone.
            TopGrayLine.Visibility       = (!ViewModel.ValueTagExists).GetVisibilityOrGone();
        }

        /// <summary>
        /// Called from BindDataFromViewModel and again on the UI thread whenever ProceedButtonTitle
        /// changes.
        /// </summary>
        private void BindProceedButton()
        {
            ProceedButton.Text   = ViewModel.ProceedButtonTitle;
            // The button is only enabled here, and only once data is ready.
            ProceedButton.Enabled = ViewModel.IsDataReady;
        }
        
        private void SetupPriceContainer()
        {
            // With no price breakdown, nothing in the price block is changed, so on first load it
            // stays hidden as SetupDefaultState left it.
            if (!ViewModel.PriceBreakdownExists) return;
            
            var showTotalPrice = ViewModel.ShowTotalPrice;
            // The total texts are written only while the group is shown, so with ShowTotalPrice
            // false the group is Gone and its texts keep their old values.
            TotalPriceGroup.Visibility = showTotalPrice.GetVisibilityOrGone();
            if (showTotalPrice)
            {
                TxtTotalPriceTitle.Text = ViewModel.PriceTotalTitleText;
                TxtTotalPrice.Text      = ViewModel.PriceTotalValueText;
            }

            // The per-person price becomes visible whenever a breakdown exists, even when the
            // total group is hidden.
            TxtPricePerPerson.Visibility = ViewStates.Visible;
            
            TxtPricePerPerson.Text = ViewModel.PriceValueText;
            TxtLastKnownPriceDate.Text = ViewModel.LastKnownPriceValueText;
            
            var showNoPriceDescription = ViewModel.ShowNoPriceDescription;
            if (showNoPriceDescription) TxtNoPriceDescription.Text = ViewModel.NoPriceDescriptionText;
            // The visibility is set in both cases, so a description shown earlier is hidden again
            // once ShowNoPriceDescription turns false.
            TxtNoPriceDescription.Visibility = showNoPriceDescription.GetVisibilityOrGone();
        }

        /// <summary>
        /// With ProceedButtonBusy true, the button and both price texts stop taking clicks, the
        /// progress bar appears and the button's text turns transparent, so the button keeps its
        /// size but shows no label. With false, all of this is reversed and the text is white.
        /// </summary>
        private void SetupProceedButtonSpinner()
        {
            Activity?.RunOnUiThread(() =>
            {
                var proceedButtonClickable = !ViewModel.ProceedButtonBusy;
                TxtTotalPrice.Clickable = proceedButtonClickable;
                TxtPricePerPerson.Clickable = proceedButtonClickable;
                ProceedButton.Clickable = proceedButtonClickable;
                ProgressBar.Visibility = (!proceedButtonClickable).GetVisibilityOrGone();
                ProceedButton.SetTextColor(proceedButtonClickable ? Color.White : Color.Transparent);
            });
        }
        
        /// <summary>
        /// Fades from fully opaque to invisible in 300 ms. RepeatCount 3 with Reverse gives four
        /// passes (out, in, out, in), so the blink lasts about 1200 ms and ends opaque. The same
        /// animation instance runs on all three price views.
        /// </summary>
        private void BlinkPriceAction()
        {
            var animation = new Android.Views.Animations.AlphaAnimation(1.0f, 0.0f)
            {
                RepeatMode = Android.Views.Animations.RepeatMode.Reverse,
                RepeatCount = 3,
                Duration = 300
            };

            TxtPricePerPerson.StartAnimation(animation);
            TxtTotalPriceTitle.StartAnimation(animation);
            TxtTotalPrice.StartAnimation(animation);
        }
        
        /// <summary>
        /// Both price texts share this handler. They stop taking clicks while the proceed action is
        /// busy.
        /// </summary>
        private void PriceContainerClick(object sender, EventArgs e) => ViewModel.ShowPriceBreakdown();

        private void ProceedButtonClick(object sender, EventArgs e)
        {
            // Posting ViewModel.ProceedButtonClick to the main looper queues it to run after the
            // current click dispatch returns, not inside it.
            new Android.OS.Handler(Android.OS.Looper.MainLooper).Post(ViewModel.ProceedButtonClick);
        }
    }
}
