/*
 * Shows an itinerary leg's details with a stepper bar and a clear-all button. It uses
 * ItineraryDetailsAdapter, so tapping a collapsed leg acts like tapping the row above it, and it
 * highlights a leg once data is bound.
 */
using Android.Views;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.ItineraryDetails;
using Dormevel.Mobile.Droid.AL.Fragments.SearchResults.OfferDetails;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;
using System;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.ItineraryDetails
{
    public class ItineraryLegDetailsFragment : BaseLegDetailsFragment<ItineraryLegDetailsViewModel>
    {
        public static ItineraryLegDetailsFragment NewInstance() => new ItineraryLegDetailsFragment();

        protected override void BindObtainedData()
        {
            // Base binding runs first, so the list is filled before the stepper is set and a leg
            // highlight is scheduled.
            base.BindObtainedData();
            BindStepperContainer();

            ItineraryLegDetailsHelper.HighlightLegIfNeeded(ViewModel, _recyclerView, Activity);
        }

        protected override OfferDetailsAdapter GetAdapter()
        {
            var adapter = new ItineraryDetailsAdapter();
            adapter.CollapsedLegClick = OnCollapsedLegClicked;
            return adapter;
        }

        protected override void BindContinueButton()
        {
            _bottomButton.Text = ViewModel.ContinueButtonTitle;
        }

        private void BindStepperContainer()
        {
            _stepperContainer.Visibility = ViewStates.Visible;
            // Zero elevation removes the app bar shadow above the stepper container.
            _appBar.Elevation = 0;
            _txtSelectedSteps.Text = ViewModel.StepperTitle;

            _btnClearAllFlights.Visibility = ViewModel.ClearAllButtonVisible.GetVisibility();
            if (ViewModel.ClearAllButtonVisible)
                _btnClearAllFlights.Text = ViewModel.ClearAllText;
        }

        private void ClearAllFlightsButton_Click(object sender, EventArgs e) => ViewModel.ClearAllFlights();

        /// <summary>
        /// Each handler added here is removed in UnregisterEvents, so the clear-all click stays
        /// subscribed once.
        /// </summary>
        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            _btnClearAllFlights.Click += ClearAllFlightsButton_Click;
        }

        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();
            _btnClearAllFlights.Click -= ClearAllFlightsButton_Click;
        }

        /// <summary>
        /// Clicks the view one position above the tapped collapsed leg, e.g. position 5 clicks row
        /// 4; if that row is a leg header, its click runs the adapter's expand toggle. A row that
        /// is not laid out yields null, and the tap is dropped.
        /// </summary>
        private void OnCollapsedLegClicked(int position)
        {
            var viewAtPosition = _recyclerView.GetLayoutManager().FindViewByPosition(position - 1);
            if (viewAtPosition == null)
                return;

            viewAtPosition.CallOnClick();
        }
    }
}
