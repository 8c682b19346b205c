/*
 * Extension methods over the flat offer-details row list. AddChangeLegBlocks inserts a numbered
 * ChangeLeg row before each leg row. GetHighlightStartIndexFromOfferDetails finds legs by counting
 * ChangeLeg runs, so it returns -1 on a list that has none. GetHighlightLength takes that start
 * index and counts forward to the next leg block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.Details;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer
{
    public static class OfferDetailsExtension
    {
        public static void AddChangeLegBlocks(this List<IOfferDetailsRow> offerDetails,
            OfferDetailsForPerLegViewModel screenViewModel)
        {
            // The leg rows and their original indices are copied to an array first, because the
            // loop then inserts into the same list.
            var legs = offerDetails
                .Select((e, i) => new {RowData = e, Index = i})
                .Where(e => e.RowData.RowType == OfferDetailsRowType.Leg)
                .ToArray();

            var offset = 0;

            foreach (var item in legs)
            {
                if (item.RowData is LegDetailsViewModel legDetails)
                {
                    var newItem = new ChangeLegViewModel(++offset, screenViewModel)
                    {
                        LegSignature = legDetails.LegSignature
                    };

                    // Each earlier insertion shifts later rows down by one, and offset - 1 is the
                    // number already inserted, so every ChangeLeg lands just before its leg. For
                    // [Leg, S, S, Leg, S], ChangeLeg 1 goes to 0 and ChangeLeg 2 goes to 3 + 1 =
                    // 4.
                    offerDetails.Insert(item.Index + offset - 1, newItem);
                }
            }
        }

        public static int GetHighlightStartIndexFromOfferDetails(this List<IOfferDetailsRow> offerDetails, int legIndex)
        {
            if (legIndex < 0 || offerDetails.Count == 0)
            {
                return -1;
            }

            OfferDetailsRowType? currentGroup = null;
            var currentLeg = 0;

            for (var i = 0; i < offerDetails.Count; i++)
            {
                var offerDetailsFieldType = offerDetails[i];

                // currentLeg advances only when a run of ChangeLeg rows begins. In [C, Leg, S, C,
                // Leg, S], legIndex 1 makes currentLeg 2 at i = 3, which is returned.
                if (currentGroup != offerDetailsFieldType.RowType)
                {
                    currentGroup = offerDetailsFieldType.RowType;

                    if (currentGroup == OfferDetailsRowType.ChangeLeg)
                    {
                        currentLeg++;
                    }
                }

                if (currentLeg - 1 == legIndex)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Counts the start row plus every row up to the next ChangeLeg row, the next Leg row not
        /// directly after a ChangeLeg row, or the end of the list.
        /// Starting on a ChangeLeg row, this covers the ChangeLeg, the Leg and its sectors. A start
        /// past the end gives 0.
        /// </summary>
        public static int GetHighlightLength(this List<IOfferDetailsRow> offerDetails, int startIndex)
        {
            if (offerDetails.Count <= startIndex)
            {
                return 0;
            }

            var length = 1;

            for (var i = startIndex + 1; i < offerDetails.Count; i++)
            {
                var details = offerDetails[i];
                // && binds tighter than ||, so a Leg row ends the block only when it doesn't
                // follow a ChangeLeg row, keeping the starting ChangeLeg's own Leg inside.
                if (details.RowType == OfferDetailsRowType.ChangeLeg
                    || details.RowType == OfferDetailsRowType.Leg
                    && offerDetails[i - 1].RowType != OfferDetailsRowType.ChangeLeg)
                {
                    return length;
                }

                length++;
            }

            return length;
        }
    }
}
