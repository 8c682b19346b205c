/*
 * Holds a collapsed itinerary leg row, reusing the results-list leg holder's views and click
 * callback and, on large screens, indenting the row from both sides.
 */
using Dormevel.Mobile.Droid.AL.Fragments.SearchResults.ResultsList;
using System;
using Android.Views;
using Android.Widget;
using Android.Util;
using AndroidX.RecyclerView.Widget;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.ItineraryDetails
{
    public class ItineraryColapsedLegViewHolder : SearchResultsLegsItemViewHolder
    {
        public ItineraryColapsedLegViewHolder(View itemView, Action<int> onClick, bool largeScreen) : base(itemView, onClick)
        {
            if (largeScreen)
            {
                // 20 dp becomes pixels by display density, e.g. 40 px at density 2.0, for the left
                // and right margins.
                var marginInPx = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 20, itemView.Context.Resources.DisplayMetrics);
                var parms = (RecyclerView.LayoutParams)itemView.LayoutParameters;
                parms.SetMargins(marginInPx, 0, marginInPx, 0);
                itemView.LayoutParameters = parms;
            }

        }
    }
}
