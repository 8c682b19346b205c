/*
 * Converts a favourite-itinerary list response into transition models for the favourites screen.
 * MapTripData maps the legs first, then builds itinerary models, dropping any without a positive
 * per-first-passenger price, attaches search signatures from the groups, and finally links legs to
 * itineraries through a signature-keyed dictionary. The order matters: groups and legs are matched
 * by itinerary signature, which MapItny sets.
 */
using BRIRIBEX.Web.NativeApi.Models.FavoriteItinerary;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs.FavoritesTab.Favorites;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using Dormevel.Mobile.Core.Utils.Converters;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Mappers
{
    public static class ItineraryFavoriteMapper
    {
        public static List<ItineraryFavoriteTransitionModel> MapTripData(FavoriteItineraryHeaderListNativeApiModel dto)
        {
            // A null response gives an empty list, whereas a response missing itineraries or legs
            // is treated as invalid and throws.
            if (dto == null)
                return new List<ItineraryFavoriteTransitionModel>();

            if (dto.Itineraries == null || dto.Legs == null)
                throw new ArgumentNullException(nameof(dto));

            var legs = FullResultsMapper.MapLegs(dto.Legs);

            var itnies = MapItnies(dto.Itineraries);

            JoingGroups(itnies, dto.ItnyGroups);

            // Legs from all groups are flattened and keyed by signature; ToDictionary throws
            // ArgumentException if two legs share one.
            var dicLegs = legs.SelectMany(l => l).ToDictionary(k => k.Signature, v => v);

            // Legs are joined against the itineraries that were kept during mapping, so a dropped
            // itinerary does not leave the others without legs.
            var mappedItniesDto = dto.Itineraries.Where(i =>
            {
                // This predicate must stay identical to the price check in MapItny so this array
                // and the mapped list hold the same itineraries in the same order.
                var p = i.Prices.FirstOrDefault(s => s.Applicability == PriceApplicabilityNativeApiModel.PerFirstPax);
                return p != null && p.Amount > 0;
            }).ToArray();

            FullResultsMapper.JoinLegs(mappedItniesDto, itnies, dicLegs);

            return itnies;
        }

        private static List<ItineraryFavoriteTransitionModel> MapItnies(IList<FavoriteItineraryHeaderNativeApiModel> itniesDto)
        {
            var itnies = new List<ItineraryFavoriteTransitionModel>(itniesDto.Count);

            foreach (var dto in itniesDto)
            {
                var model = new ItineraryFavoriteTransitionModel();

                // Itineraries for which MapItny returns false are skipped, so the list can be
                // shorter than the input.
                var mapped = MapItny(model, dto);

                if (mapped)
                {
                    itnies.Add(model);
                }
            }

            return itnies;
        }

        private static bool MapItny(ItineraryFavoriteTransitionModel model, FavoriteItineraryHeaderNativeApiModel dto)
        {
            var perPaxPrice = dto.Prices.FirstOrDefault(s => s.Applicability == PriceApplicabilityNativeApiModel.PerFirstPax);

            if (perPaxPrice == null || perPaxPrice.Amount <= 0) return false;

            model.PassengerPrice = FullResultsMapper.MapPrice(perPaxPrice);

            model.PaxCount = 1; //для Фаворитов всегда 1 пассажир

            var totalPricePrice = dto.Prices.FirstOrDefault(s => s.Applicability == PriceApplicabilityNativeApiModel.TotalAllPax);

            // The total is shown only when it is positive and above the per-passenger price, e.g.
            // 100 per passenger and 300 total shows 300 converted to the user's currency, while
            // 100 and 100 shows nothing extra.
            if (totalPricePrice != null && totalPricePrice.Amount > 0 && perPaxPrice.Amount < totalPricePrice.Amount)
            {
                model.ShowTotalPrice = true;

                model.TotalPriceAmount = CurrencyConverter.ToUserCurrency(totalPricePrice.Currency, totalPricePrice.Amount).AmountValue;
            }

            model.Signature = dto.ItinerarySignature;

            FullResultsMapper.ParseTags(model, dto.Tags);

            model.IsFavorite = true;

            model.FavoriteButtonVisible = true;

            model.DatePosted = dto.DatePosted;

            return true;
        }

        private static void JoingGroups(List<ItineraryFavoriteTransitionModel> itnies,
            IList<FavoriteItineraryGroupNativeApiModel> itnyGroups)
        {
            if (itnies == null || itnies.Count == 0)
            {
                return;
            }

            if (itnyGroups == null || itnyGroups.Count == 0)
            {
                return;
            }

            // Inner join on itinerary signature: itineraries with no group keep their
            // SearchSignature unchanged, and when several groups match one itinerary the last
            // match in group order wins.
            var joinResults = itnies.Join(
                itnyGroups,
                itny => itny.Signature,
                gr => gr.ItinerarySignature,
                (itny, gr) => new { Itny = itny, Group = gr });

            foreach (var r in joinResults)
            {
                r.Itny.SearchSignature = r.Group.SearchSignature;
            }
        }
    }
}
