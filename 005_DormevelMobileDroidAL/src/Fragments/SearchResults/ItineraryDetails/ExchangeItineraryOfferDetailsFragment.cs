/*
 * Offer details screen for the exchange flow, extending OfferDetailsFragment with the same stepper
 * container and clear-all button as the leg details screen. After the base binding, it shows the
 * stepper and then highlights a leg, offsetting positions by the adapter's extra items.
 * Collapsed-leg taps from the itinerary adapter click the row one position above, and the
 * clear-all handler follows the base registration lifecycle.
 */
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.ItineraryDetails;
using Dormevel.Mobile.Droid.AL.Fragments.SearchResults.OfferDetails;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.ItineraryDetails
{
    public class ExchangeItineraryOfferDetailsFragment : OfferDetailsFragment<ExchangeItineraryOfferDetailsViewModel, OfferDetailsForPerLegNavigationParamter>
	{
		public static ExchangeItineraryOfferDetailsFragment NewInstance()
		{		
			return new ExchangeItineraryOfferDetailsFragment();
		}		

        protected override OfferDetailsAdapter GetAdapter()
        {
			var adapter = new ItineraryDetailsAdapter();
			adapter.CollapsedLegClick = OnCollapsedLegClicked;

			return adapter;
        }
        protected override void BindDataFromViewModel()
        {
            base.BindDataFromViewModel();
			BindStepperContainer();
			// The offset counts the adapter's extra rows and falls back to 0 when there is no
			// adapter; the leg details screen passes 0 directly.
			var extraItems = _adapter?.ExtraItemsCount ?? 0;
			ItineraryLegDetailsHelper.HighlightLegIfNeeded(ViewModel, RecyclerView, Activity, extraItems);
        }

		private void BindStepperContainer()
		{
			StepperContainer.Visibility = ViewStates.Visible;
			AppBar.Elevation = 0;

			TxtSelectedSteps.Text = ViewModel.StepperTitle;
			BtnClearAllFlights.Visibility = ViewModel.ClearAllButtonVisible.GetVisibility();
			if (ViewModel.ClearAllButtonVisible)
				BtnClearAllFlights.Text = ViewModel.ClearAllText;
		}

		private void ClearAllFlightsButton_Click(object sender, System.EventArgs e)
		{
			ViewModel.ClearAllFlights();
		}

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
		
		private void OnCollapsedLegClicked(int position)
		{
			// A tap reported at position 1 clicks the row at position 0; a row that is not laid
			// out yields null and the tap is ignored.
			var container = RecyclerView.GetLayoutManager().FindViewByPosition(position - 1);
			if (container == null)
				return;

			container.CallOnClick();
		}
	}
}
