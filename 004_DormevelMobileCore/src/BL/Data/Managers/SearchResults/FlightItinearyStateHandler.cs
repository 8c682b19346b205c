/*
 * Applies server-reported changes in an itinerary's state to the itineraries held in a
 * SearchResultHolder. HandleItitneraryState maps the altered offer's state to an action. Remove
 * drops the initial itinerary. Update re-maps the itinerary with the altered offer's id, or
 * inserts it when absent. Replace does both: it removes the initial itinerary and upserts the
 * altered one. Remove and Replace also drop any ids that a select response lists as removed.
 * UpdateBaggage and HandleFavoriteState each patch a single itinerary, found by id or by
 * signature, without adding or removing any.
 */
using System;
using Dormevel.Mobile.Core.AL.ViewModels.EventMessages;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.EventMessages.SearchFlights;

namespace Dormevel.Mobile.Core.BL.Data.Managers.SearchResults
{
    internal sealed class FlightItinearyStateHandler : BaseManager
    {
        #region Overrides of BaseManager

        protected override string Caller => nameof(FlightItinearyStateHandler);

        #endregion

        /// <summary>
        /// The itinerary is looked up by the DTO's own id and patched by the mapper; an exception
        /// from the mapper is logged and not rethrown, so the caller never sees it.
        /// </summary>
        internal void UpdateBaggage(SearchResultHolder resultHolder, AirItineraryResponseBase offerItnyDto)
        {
            var foundItin = resultHolder.Get(offerItnyDto.ItineraryId);
            try
            {
                Models.Search.Mappers.OfferToFullResultMapper.UpdateBaggage(foundItin, offerItnyDto);
            }
            catch (Exception ex)
            {
                Logger.Error(nameof(UpdateBaggage), ex.Message, ex);
            }
        }

        /// <summary>
        /// The result reflects only the main action: for Update it is true only when a new
        /// itinerary was inserted, not when an existing one was re-mapped, and None returns false
        /// without touching the holder.
        /// </summary>
        internal bool HandleItitneraryState(SearchResultHolder resultHolder, RequestSearchResultUpdate updateRequest, FlowType flowType)
        {
            var action = GetAlterAction(updateRequest.AlteredOfferDto.State);
            var updated = false;
            switch (action)
            {
                case AlterAction.Remove:
                    updated = resultHolder.Remove(updateRequest.InitialItinearyId);
                    // Runs after the initial itinerary is removed, so ids listed by a select
                    // response are dropped as well; their removal results are not folded into the
                    // return value.
                    RemoveUnavailableItniesIfAny(resultHolder, updateRequest);
                    break;
                case AlterAction.Update:
                    updated = UpdateOrInsert(resultHolder, updateRequest.AlteredOfferDto.ItineraryId, updateRequest.AlteredOfferDto, flowType);
                    break;
                case AlterAction.Replace:
                    updated = Replace(resultHolder, updateRequest, flowType);
                    RemoveUnavailableItniesIfAny(resultHolder, updateRequest);
                    break;
            }

            // This reset runs for every action, including None, so no itinerary keeps its
            // IsBestTotalPrice mark after any state update request.
            var itineraries = resultHolder.GetBaseItineraries();
            foreach (var viewModel in itineraries)
            {
                viewModel.IsBestTotalPrice = false;
            }
            return updated;
        }

        internal void HandleFavoriteState(SearchResultHolder resultHolder, FavoriteStateChanged favoriteState)
        {
            // Matched by signature rather than itinerary id; an unknown signature is silently
            // ignored.
            var found = resultHolder.GetBySignature(favoriteState.Id);
            if (found != null)
            {
                found.IsFavorite = favoriteState.NewState;
            }
        }

        /// <summary>
        /// Re-maps an existing itinerary in place, or maps a fresh one from GetNew, and returns
        /// true only in the insert case; anything that is not a PerLegItineraryViewModel is cast
        /// with as, so another subtype would reach the mapper as null.
        /// </summary>
        private static bool UpdateOrInsert(SearchResultHolder resultHolder, string itineraryId, AirItineraryResponseBase offerDto, FlowType flowType)
        {
            var itinerary = resultHolder.Get(itineraryId);
            var isNew = false;
            if (itinerary == null)
            {
                itinerary = resultHolder.GetNew();
                isNew = true;
            }
            if (itinerary is PerLegItineraryViewModel perLegItinerary)
            {
                Models.Search.Mappers.OfferToFullResultMapper.MapFullModel(perLegItinerary, offerDto, flowType);
            }
            else
            {
                Models.Search.Mappers.OfferToFullResultMapper.MapFullModel(itinerary as PackageItineraryViewModel, offerDto, flowType);
            }

            // Derived properties are initialised only after mapping; the ChangeDates flow also
            // initialises penalty data.
            itinerary.InitProperties();

            if (flowType == FlowType.ChangeDates)
            {
                itinerary.InitPenalty();
            }
            // The new itinerary joins the holder only after it is fully mapped and initialised.
            if (isNew)
            {
                resultHolder.Add(itinerary);
            }
            return isNew;
        }

        /// <summary>
        /// Both steps always run, since their results are stored first; e.g. initial removed (true)
        /// plus an existing altered itinerary re-mapped (false) yields true.
        /// </summary>
        private static bool Replace(SearchResultHolder resultHolder, RequestSearchResultUpdate updateRequest, FlowType flowType)
        {
            var removed = resultHolder.Remove(updateRequest.InitialItinearyId);
            var isNew = UpdateOrInsert(resultHolder, updateRequest.AlteredOfferDto.ItineraryId, updateRequest.AlteredOfferDto, flowType);
            return removed | isNew;
        }

        /// <summary>
        /// PriceDrop and PriceRise keep the itinerary and refresh it; alternatives replace it;
        /// states not listed here map to None and leave the holder unchanged.
        /// </summary>
        private static AlterAction GetAlterAction(AirItineraryState state)
        {
            switch (state)
            {
                case AirItineraryState.ItnyNotAvailable:
                case AirItineraryState.SoldOut:
                    return AlterAction.Remove;

                case AirItineraryState.PriceDrop:
                case AirItineraryState.PriceRise:
                    return AlterAction.Update;

                case AirItineraryState.SamePriceAlternative:
                case AirItineraryState.LowerPriceAlternative:
                case AirItineraryState.HigherPriceAlternative:
                    return AlterAction.Replace;

                default:
                    return AlterAction.None;
            }
        }

        /// <summary>
        /// Only a select response carries removed ids; a null or empty list is a no-op.
        /// </summary>
        private static void RemoveUnavailableItniesIfAny(SearchResultHolder resultHolder, RequestSearchResultUpdate updateRequest)
        {
            if (!(updateRequest.AlteredOfferDto is AirItinerarySelectNativeApiResponse selectResp))
            {
                return;
            }
            if (selectResp.RemovedItineraryIds == null)
            {
                return;
            }
            if (selectResp.RemovedItineraryIds.Count == 0)
            {
                return;
            }
            foreach (var itnyId in selectResp.RemovedItineraryIds)
            {
                resultHolder.Remove(itnyId);
            }
        }

        private enum AlterAction
        {
            None,
            Remove,
            Update,
            Replace
        }
    }
}
