/*
 * Shows a single leg of a multi-leg itinerary, for step-by-step selection. GetLegIndex picks that
 * leg from the StepHolder, and the legs, amenities, highlights and header title all follow it.
 * From the second step on, the price is shown as the difference from the price already
 * preselected.
 */
using System;
using System.Collections.Generic;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.ExtraDetails;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.ExtraDetails.Highlights;
using Dormevel.Mobile.Core.BL.Data.Extensions;
using Dormevel.Mobile.Core.Utils.Extentions;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult
{
    public sealed class PerLegItineraryViewModel : BaseItineraryViewModel
    {
        internal StepHolder StepHolder;
        private readonly List<ItineraryLegViewModel> _legs = new List<ItineraryLegViewModel>(2);

        public bool IsBaggageOptionsAvailable;
        public string BaggageOptionsButtonTitle { get; set; } = string.Empty;

        protected override void FormatPassengerPrice()
        {
            // With no StepHolder or at the first step, the full price is shown through the base
            // formatting.
            if (StepHolder == null || (StepHolder.StepIndex == 0))
            {
                base.FormatPassengerPrice();
                return;
            }

            IsBaggageOptionsAvailable = false;
            // Both values are rounded before subtracting. For example, 250.4 and 199.6 become 250
            // and 200, giving "+ " and 50 as money. Decimal Math.Round rounds halves to even.
            PriceFormatted = "+ " + (Math.Round(PassengerPrice.AmountValue) - Math.Round(StepHolder.PreselectedPrice))
                                 .ToMoneyString(PassengerPrice.Currency, true, true);
        }

        protected override void SetupHeaderColorAndTitle()
        {
            if (HeaderByTagAndItnyType())
            {
                return;
            }

            HeaderColor = GlobalConstants.Color.White;
            Title = LegsData[GetLegIndex()].DepartureDateTime.FormattedDate();
        }

        protected override List<ItineraryLegViewModel> GetLegs()
        {
            // One list is reused, so a list returned earlier has its contents replaced on the next
            // call.
            _legs.Clear();
            _legs.Add(LegsData[GetLegIndex()]);

            return _legs;
        }

        protected override LegAmenitiesViewModel GetAmenities() => LegsData[GetLegIndex()].Amenities;

        protected override List<HighlightViewModel> GetHighlights() => LegsData[GetLegIndex()].Highlights;

        /// <summary>
        /// With no StepHolder or nothing selected, the index is 0. After k selections it is leg k,
        /// and once every leg is selected it is the last leg. A backward direction mirrors the
        /// index. For example, with 3 legs: 1 selected gives 1, and nothing selected going backward
        /// gives 2.
        /// </summary>
        internal int GetLegIndex()
        {
            int index = 0;
            if (StepHolder == null)
            {
                return index;
            }

            if (StepHolder.SelectedInfo == null)
            {
                index = 0;
            }
            else if (StepHolder.SelectedInfo.Count == LegsData.Count)
            {
                index = LegsData.Count - 1;
            }
            else
            {
                index = StepHolder.SelectedInfo.Count;
            }

            if (StepHolder.SelectionDirection == Direction.Backward)
            {
                index = LegsData.Count - 1 - index;
            }

            return index;
        }
    }
}
