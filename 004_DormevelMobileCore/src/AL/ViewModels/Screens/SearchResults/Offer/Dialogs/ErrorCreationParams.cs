/*
 * Inputs for building a proceed-error dialog: the server response, the offer type, a last known
 * price date, and a state that may override the response's own.
 */
using System;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.Dialogs
{
	public class ErrorCreationParams : DialogCreationParams
	{
		public AirItineraryResponseBase ProceedResultDTO;

		private AirItineraryState? _customState;

		/// <summary>
		/// Returns the override when one was set, otherwise ProceedResultDTO.State, which then
		/// requires ProceedResultDTO to be non-null.
		/// </summary>
		public AirItineraryState State
		{
			get
			{
				if (_customState == null)
					return ProceedResultDTO.State;

				return _customState.Value;
			}
			set => _customState = value;
		}

		public OfferType OfferType { get; set; }

		public DateTime LastKnownPriceDate { get; set; }
	}
}
