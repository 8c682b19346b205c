/*
 * Binds search results that come from cache in a greyed-out style. The base adapter binds each row
 * normally, then this adapter overrides the row's colours, desaturates its icons, leg rows and
 * highlight chips, and ignores taps.
 */
using Dormevel.Mobile.Droid.AL.Fragments.SearchResults.ResultsList;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.ResultsList
{
    public sealed class CachedSearchResultsAdapter : BaseSearchResultsAdapter
    {
        /// <summary>
        /// Passes null as the base adapter's second argument, where the similar-flights adapters
        /// pass their view model.
        /// </summary>
        public CachedSearchResultsAdapter(ILogger logger)
            :base(logger, null)
        {
            _blackTextColor = Android.Graphics.Color.ParseColor("#4A4A4A");
            _whiteTextColor = Android.Graphics.Color.White;
            _headerBoxColor = Android.Graphics.Color.ParseColor("#7F78909C");
        }

        private Android.Graphics.Color _blackTextColor;
        private Android.Graphics.Color _whiteTextColor;
        private Android.Graphics.Color _headerBoxColor;

        public override void OnBindViewHolder(AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder holder, int position)
        {
            // The base binding must run first, because the colour calls below only take effect by
            // being applied after it to the same views.
            base.OnBindViewHolder(holder, position);

            if(holder is SearchResultsItemViewHolder vh)
            {
                vh.BoxHeader.SetBackgroundColor(_headerBoxColor);
                vh.BoxContent.SetBackgroundResource(Resource.Drawable.bg_cached_cell);

                var colorMatrix = new Android.Graphics.ColorMatrix();
                // Saturation 0 turns the matrix into a greyscale filter; this one filter instance
                // is shared by all the icons, leg rows and highlight backgrounds in the row.
                colorMatrix.SetSaturation(0);

                var filter = new Android.Graphics.ColorMatrixColorFilter(colorMatrix);

                vh.TxtTitle.SetTextColor(_whiteTextColor);
                vh.TxtTitle.SetBackgroundColor(Android.Graphics.Color.Transparent);
                vh.TxtPrice.SetTextColor(_whiteTextColor);
                vh.TxtPriceTotal.SetTextColor(_whiteTextColor);
                vh.TxtAdditional.SetTextColor(_whiteTextColor);

                vh.TxtCarryOnBaggage.SetTextColor(_blackTextColor);
                vh.TxtCheckedBaggage.SetTextColor(_blackTextColor);
                vh.ImgCarryOnBaggage.SetColorFilter(filter);
                vh.ImgCheckedBaggage.SetColorFilter(filter);
                vh.ImgAmenityMeal.SetColorFilter(filter);
                vh.ImgAmenityOutlet.SetColorFilter(filter);
                vh.ImgAmenityWifi.SetColorFilter(filter);

                _itineraryBinder.SetupBottomButton(vh, false, string.Empty);

                vh.LegsAdapter.SetDecolorization(filter, _blackTextColor);

                // Only direct children of the highlights container are processed; children without
                // a background skip the filter, and TextView children also get white text.
                for (int i = 0; i < vh.HighlightsContainer.ChildCount; i++)
                {
                    var child = vh.HighlightsContainer.GetChildAt(i);

                    child.Background?.SetColorFilter(filter);
                    if (child is Android.Widget.TextView txt)
                    {
                        txt.SetTextColor(_whiteTextColor);
                    }
                }
            }
        }

        protected override void OnClick(int position)
        {
            // Taps on cached rows do nothing.
            return;
        }
    }
}
