/*
 * Itinerary version of the offer details screen. It adds the stepper bar and clear-all button and
 * swaps in ItineraryDetailsAdapter, so tapping a collapsed leg clicks the row above it. After
 * binding, it highlights a leg, with positions shifted by the adapter's extra items.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Dormevel.Mobile.Core;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.ItineraryDetails;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.Details;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using Dormevel.Mobile.Droid.AL.Fragments.SearchResults.OfferDetails;
using Dormevel.Mobile.Droid.AL.Fragments.SearchResults.ResultsList;
using Dormevel.Mobile.Droid.AL.Utils;
using Dormevel.Mobile.Droid.AL.Utils.Animations;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;
using System;
using Top.Defaults.Drawabletoolbox;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.ItineraryDetails
{
    public class ItineraryOfferDetailsFragment : OfferDetailsFragment<ItineraryOfferDetailsViewModel,
        OfferDetailsForPerLegNavigationParamter>
    {
        public static ItineraryOfferDetailsFragment NewInstance() => new ItineraryOfferDetailsFragment();

        protected override OfferDetailsAdapter GetAdapter()
        {
            // CollapsedLegClick must be set here, because the adapter ignores collapsed-leg taps
            // while it is null.
            var adapter = new ItineraryDetailsAdapter();
            adapter.CollapsedLegClick = OnCollapsedLegClicked;
            return adapter;
        }

        protected override void BindDataFromViewModel()
        {
            base.BindDataFromViewModel();
            BindStepperContainer();

            // The adapter's extra rows offset leg positions; with no adapter yet, the shift is 0.
            var extraItemsCount = _adapter == null ? 0 : _adapter.ExtraItemsCount;
            ItineraryLegDetailsHelper.HighlightLegIfNeeded(ViewModel, RecyclerView, Activity, extraItemsCount);

        }

        private void BindStepperContainer()
        {
            StepperContainer.Visibility = ViewStates.Visible;
            // Zero elevation removes the app bar shadow above the stepper.
            AppBar.Elevation = 0;
            TxtSelectedSteps.Text = ViewModel.StepperTitle;

            BtnClearAllFlights.Visibility = ViewModel.ClearAllButtonVisible.GetVisibility();
            // Text is only updated when the button is shown; a hidden button keeps its old label.
            if (ViewModel.ClearAllButtonVisible)
                BtnClearAllFlights.Text = ViewModel.ClearAllText;
        }

        private void ClearAllFlightsButton_Click(object sender, EventArgs e) => ViewModel.ClearAllFlights();

        /// <summary>
        /// Each handler added here is removed in UnregisterEvents, keeping the clear-all click
        /// subscribed once.
        /// </summary>
        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            BtnClearAllFlights.Click += ClearAllFlightsButton_Click;
        }

        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();
            BtnClearAllFlights.Click -= ClearAllFlightsButton_Click;
        }

        /// <summary>
        /// Clicks the laid-out view at position − 1, the row above the collapsed leg; an off-screen
        /// row gives null, and the tap is ignored.
        /// </summary>
        private void OnCollapsedLegClicked(int position)
        {
            var viewAtPosition = RecyclerView.GetLayoutManager().FindViewByPosition(position - 1);
            if (viewAtPosition == null)
                return;

            viewAtPosition.CallOnClick();
        }
    }
}
