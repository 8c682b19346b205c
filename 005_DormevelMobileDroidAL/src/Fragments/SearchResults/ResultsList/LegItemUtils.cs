using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using Dormevel.Mobile.Droid.AL.Utils;
using Dormevel.Mobile.Droid.AL.Utils.Enums;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.ResultsList
{
    /// <summary>
    /// Binding steps shared by every leg row (search results, collapsed itinerary legs and the
    /// selected leg).
    /// </summary>
    public static class LegItemUtils
    {
        /// <summary>
        /// Shows the airline logo when a drawable with the leg's logo name exists; otherwise the
        /// logo is hidden and the carrier code is shown as text in its place.
        /// </summary>
        public static void ToggleAirlineImageWithText(SearchResultsLegsItemViewHolder viewHolder, ItineraryLegViewModel leg)
        {
            var resourceId = ResourceUtils.GetResourceIdByName(viewHolder.ItemView.Context, leg.AirilineLogoImageName, ResourceType.Drawable);
            var hasLogo = resourceId > 0;

            viewHolder.AirlineLogo.SetImageResource(hasLogo ? resourceId : 0);
            viewHolder.AirlineLogo.Visibility = hasLogo.GetVisibilityOrGone();
            viewHolder.TxtAirlineCode.Text = hasLogo ? string.Empty : leg.FareOwnerId;
            viewHolder.TxtAirlineCode.Visibility = (!hasLogo).GetVisibilityOrGone();
        }

        /// <summary>
        /// Draws one dot per stop on the leg line; a direct leg gets none. Old dots of a recycled
        /// row are removed first.
        /// </summary>
        public static void SetStops(SearchResultsLegsItemViewHolder viewHolder, int numberOfStops)
        {
            var container = viewHolder.StopsDotsContainer;
            container.RemoveAllViews();

            for (int i = 0; i < numberOfStops; i++)
            {
                container.AddView(GetStopDotView(container.Context));
            }
        }

        private static View GetStopDotView(Context context)
        {
            var dot = new ImageView(context);
            dot.SetImageResource(Resource.Drawable.ic_plane_stop_dot);
            // A 5dp square; the weight spreads the dots evenly along the line.
            var size = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 5, context.Resources.DisplayMetrics);
            dot.LayoutParameters = new LinearLayout.LayoutParams(size, size, 1f) { Gravity = GravityFlags.CenterVertical };
            return dot;
        }
    }
}
