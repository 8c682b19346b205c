/*
 * Leg details screen for the exchange flow, built on BaseLegDetailsFragment. After the base
 * binding, it shows the stepper container with its title and optional clear-all button, then
 * highlights a leg with an item offset of 0. Its itinerary adapter reports taps on a collapsed
 * leg, and each tap becomes a click on the row one position above. The clear-all click handler is
 * added and removed together with the base event registrations.
 */
using Android.Views;
using Android.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.ItineraryDetails;
using Dormevel.Mobile.Droid.AL.Fragments.SearchResults.OfferDetails;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.ItineraryDetails
{
    public class ExchangeItineraryLegDetailsFragment : BaseLegDetailsFragment<ExchangeItineraryLegDetailsViewModel>
	{
		public static ExchangeItineraryLegDetailsFragment NewInstance()
		{
			return new ExchangeItineraryLegDetailsFragment();
		}

		protected override void BindObtainedData()
        {
            base.BindObtainedData();
			BindStepperContainer();
			ItineraryLegDetailsHelper.HighlightLegIfNeeded(ViewModel, _recyclerView, Activity, 0);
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
			_appBar.Elevation = 0;

			_txtSelectedSteps.Text = ViewModel.StepperTitle;
			_btnClearAllFlights.Visibility = ViewModel.ClearAllButtonVisible.GetVisibility();
			if (ViewModel.ClearAllButtonVisible)
				_btnClearAllFlights.Text = ViewModel.ClearAllText;
		}

		private void ClearAllFlightsButton_Click(object sender, System.EventArgs e)
		{
			ViewModel.ClearAllFlights();
		}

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
		
		private void OnCollapsedLegClicked(int position)
		{
			// Example: a tap reported for position 3 clicks the view at position 2; if that row is
			// not laid out, FindViewByPosition gives null and nothing happens.
			var container = _recyclerView.GetLayoutManager().FindViewByPosition(position - 1);
			if (container == null)
				return;

			container.CallOnClick();
		}
	}
}
