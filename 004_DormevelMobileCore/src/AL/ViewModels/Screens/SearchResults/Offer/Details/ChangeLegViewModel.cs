/*
 * A change-leg row for the per-leg offer details list: its title says whether the leg is outbound
 * or return, and a click on its button is handed back to the owning screen view model along with
 * the row itself.
 */
using System;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.Details;
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.Details
{
	public sealed class ChangeLegViewModel : IOfferDetailsRow
	{
		/// <summary>
		/// Held weakly so the row does not keep the screen alive; once the screen is collected,
		/// clicks are ignored.
		/// </summary>
		private readonly WeakReference<OfferDetailsForPerLegViewModel> _screenViewModel;

		private readonly int _legNumber;

		internal string LegSignature { get; set; }

		public string Title
		{
			get
			{
				// Leg numbers 0 and 1 give the outbound title, and 2 or more give the return
				// title.
				if (_legNumber <= 1)
					return AppStrings.FullResultsOffer_SelectedOutbound.ToUpper();

				return AppStrings.FullResultsOffer_SelectedReturn.ToUpper();
			}
		}

		public string ButtonTitle => AppStrings.ChangeText;

		public OfferDetailsRowType RowType => OfferDetailsRowType.ChangeLeg;

		public ChangeLegViewModel(int legNumber, OfferDetailsForPerLegViewModel screenViewModel)
		{
			_legNumber = legNumber;
			_screenViewModel = new WeakReference<OfferDetailsForPerLegViewModel>(screenViewModel);
		}

		public void OnChangeButtonClick()
		{
			if (_screenViewModel.TryGetTarget(out var vm))
			{
				vm?.OnChangeItemButtonSelected(this);
			}
		}
	}
}
