/*
 * Fills one itinerary row of the results list from an itinerary view model. BindItemViewHolder
 * drives the steps in a fixed order: header texts, row background and title badge, legs, amenities
 * and highlights, then a step chosen by the model's concrete type (package, per-leg or favourite),
 * and last the total-price styling. Rows are recycled, so most steps set both the shown and the
 * hidden state of the views they touch. Colours come from the view models as strings and are
 * parsed with Color.ParseColor.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs.FavoritesTab.Favorites;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using Dormevel.Mobile.Droid.AL.CustomUI;
using Dormevel.Mobile.Droid.AL.Utils;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;
using Google.Android.Material.Internal;
using Java.Lang;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.ResultsList
{
    public class ItineraryBinder
    {
        /// <summary>
        /// Tints for the row card: the first for ordinary rows, the second for alternative-date
        /// rows.
        /// </summary>
        static Color CFAFAFB => Color.ParseColor("#FAFAFB");
        static Color CFFF9EC => Color.ParseColor("#FFF9EC");

        public void BindItemViewHolder(SearchResultsItemViewHolder viewHolder, IItineraryViewModel model, int position)
        {
            // A null model returns before touching any view, so the holder keeps whatever it
            // showed before.
            if (model == null) return;

            BindHeader(viewHolder, model);

            var backgroundDrawable = viewHolder.ItemView.Context.GetDrawable(Resource.Drawable.itinerary_item_background);
            // Mutate gives this row its own drawable state, so the colour filter applied below
            // does not spread to other rows that loaded the same resource.
            backgroundDrawable = backgroundDrawable.Mutate();

            if (model.IsAlternativeDate)
            {
                viewHolder.TxtTitle.SetBackgroundColor(Color.Transparent);
                var alternativeColor = CFFF9EC;
                backgroundDrawable.SetColorFilterCompatAtop(alternativeColor);
                viewHolder.BoxContent.Background = backgroundDrawable;
                viewHolder.BtnBottom.SetBackgroundColor(alternativeColor);
            }
            else
            {
                backgroundDrawable.SetColorFilterCompatAtop(CFAFAFB);
                viewHolder.BoxContent.Background = backgroundDrawable;
                viewHolder.BtnBottom.SetBackgroundColor(Color.White);
            }

            // Rows with the default header or a visible checkmark show plain title text. The rest
            // get a badge behind the title, tinted with HeaderColor and padded 12dp horizontally
            // and 6dp vertically.
            if (model.IsDefaultHeader || model.CheckMarkVisible)
            {
                viewHolder.TxtTitle.SetBackgroundColor(Color.Transparent);
            }
            else
            {
                var titleDrawable = viewHolder.ItemView.Context.GetDrawable(Resource.Drawable.itinerary_header);
                titleDrawable = titleDrawable.Mutate();
                titleDrawable.SetColorFilterCompatAtop(Color.ParseColor(model.HeaderColor));
                viewHolder.TxtTitle.Background = titleDrawable;
                var padY = viewHolder.ItemView.Context.ConvertDpToPx(6);
                var padX = viewHolder.ItemView.Context.ConvertDpToPx(12);
                viewHolder.TxtTitle.SetPadding(padX, padY, padX, padY);
            }

            // The legs list is refreshed together with the alternative-date flag, and the nested
            // legs adapter is told which outer row it now belongs to.
            viewHolder.LegsAdapter.UpdateData(model.Legs, model.IsAlternativeDate);
            viewHolder.LegsAdapter.ParentLayoutPosition = position;
            BindAmenities(viewHolder, model);

            viewHolder.HighlightsContainer.Visibility = model.HasHighlights.GetVisibilityOrGone();
            if (model.HasHighlights) AddHighlightViews(viewHolder.HighlightsContainer, model.Highlights);

            // The first matching type wins; a model of none of these types skips the type-specific
            // step.
            if (model is PackageItineraryViewModel packageItinerary)
            {
                BindPackageItinerary(packageItinerary, viewHolder);
            }
            else if (model is PerLegItineraryViewModel perLegItinerary)
            {
                BindPerLegItinerary(perLegItinerary, viewHolder);
            }
            else if (model is ItineraryFavoriteViewModel favoriteItinerary)
            {
                BindFavoriteItinerary(favoriteItinerary, viewHolder);
            }

            // Runs last because it restyles TxtPriceTotal, whose text and visibility BindHeader
            // set earlier.
            BindTotalHighlighting(viewHolder, model);
        }

        void BindHeader(SearchResultsItemViewHolder viewHolder, IItineraryViewModel model)
        {
            viewHolder.TxtFrom.Visibility = ViewStates.Gone;
            viewHolder.TxtFrom.Text = string.Empty;
            viewHolder.TxtTitle.Text = model.Title;
            viewHolder.TxtTitle.SetTextColor(Color.ParseColor(model.TitleTextColor));
            viewHolder.TxtPriceTotal.Visibility = model.ShowTotalPrice.GetVisibilityOrGone();
            // Price and total label go on two lines. When ShowTotalPrice is false the view is gone
            // and its earlier text is left in place.
            if (model.ShowTotalPrice) viewHolder.TxtPriceTotal.Text = $"{model.TotalPriceFormatted}{Environment.NewLine}{model.TotalText}";
            viewHolder.ImgCheckmark.Visibility = model.CheckMarkVisible.GetVisibilityOrGone();
            BindFavoritesButton(viewHolder.FavoriteButton, model);
            SetupAutosizingPriceText(viewHolder.TxtPrice, model.PriceFormatted);

            // Shown only when ShowPenalty is true; a row without a penalty hides TxtAdditional.
            if (model is BaseItineraryViewModel baseItineraryViewModel && baseItineraryViewModel.ShowPenalty)
            {
                viewHolder.TxtAdditional.Visibility = baseItineraryViewModel.ShowPenalty.GetVisibilityOrGone();
                viewHolder.TxtAdditional.Text = $"{baseItineraryViewModel.PenaltyTopLineText}{Environment.NewLine}{baseItineraryViewModel.PenaltyBottomLineText}";
            }
            else
            {
                viewHolder.TxtAdditional.Visibility = ViewStates.Gone;
                viewHolder.TxtAdditional.Text = string.Empty;
            }
        }

        /// <summary>
        /// Autosizing is switched off and the size reset to 20sp before the new text is set, so a
        /// recycled view that had shrunk for a long price starts again from full size. The posted
        /// call then turns uniform autosizing back on between 8sp and 20sp in 1sp steps, running
        /// after the current work on the UI thread.
        /// </summary>
        void SetupAutosizingPriceText(TextView txtPrice, string formattedPrice)
        {
            TextViewCompat.SetAutoSizeTextTypeWithDefaults(txtPrice, TextViewCompat.AutoSizeTextTypeNone);
            txtPrice.SetTextSize(ComplexUnitType.Sp, 20);
            txtPrice.Text = formattedPrice;
            txtPrice.Post(() => TextViewCompat.SetAutoSizeTextTypeUniformWithConfiguration(txtPrice, 8, 20, 1, (int)ComplexUnitType.Sp));
        }

        void BindFavoritesButton(CheckableImageButton favoriteButton, IItineraryViewModel model)
        {
            favoriteButton.Visibility = model.FavoriteButtonVisible.GetVisibilityOrGone();
            favoriteButton.Checked = model.IsFavorite;
        }

        void BindPerLegItinerary(PerLegItineraryViewModel perLegItinerary, SearchResultsItemViewHolder viewHolder)
        {
            // Per-leg rows show the bottom button only when baggage options are available, titled
            // with the baggage options text.
            SetupBottomButton(viewHolder, perLegItinerary.IsBaggageOptionsAvailable, perLegItinerary.BaggageOptionsButtonTitle);
            HideMiddleLabel(viewHolder);
        }

        void BindPackageItinerary(PackageItineraryViewModel packageItinerary, SearchResultsItemViewHolder viewHolder)
        {
            // An alternative-date row shows the alternative-dates button when the model allows it;
            // otherwise only the first row of a group shows the similar-flights button.
            if (packageItinerary.IsAlternativeDate)
                SetupBottomButton(viewHolder, packageItinerary.IsAlternativeDatesButtonVisible, packageItinerary.AlternativeDatesTitle);
            else
                SetupBottomButton(viewHolder, packageItinerary.FirstInGroup, packageItinerary.FormattedSimilarFlightsTitle);
            HideMiddleLabel(viewHolder);
        }

        /// <summary>
        /// With no amenities object the whole amenity box is hidden. Otherwise baggage is always
        /// bound, but when the row has highlights the four amenity icons are hidden.
        /// </summary>
        void BindAmenities(SearchResultsItemViewHolder viewHolder, IItineraryViewModel itinerary)
        {
            var amenities = itinerary.Amenities;
            if (amenities == null)
            {
                viewHolder.BoxAmenities.Visibility = ViewStates.Gone;
                return;
            }

            viewHolder.BoxAmenities.Visibility = ViewStates.Visible;
            BindBaggage(viewHolder.TxtCarryOnBaggage, viewHolder.ImgCarryOnBaggage, amenities.CarryOnBaggage);
            BindBaggage(viewHolder.TxtCheckedBaggage, viewHolder.ImgCheckedBaggage, amenities.CheckedBaggage);
            if (itinerary.HasHighlights)
            {
                viewHolder.ImgAmenityMeal.Visibility = ViewStates.Gone;
                viewHolder.ImgAmenityOutlet.Visibility = ViewStates.Gone;
                viewHolder.ImgAmenityWifi.Visibility = ViewStates.Gone;
                viewHolder.ImgAmenityEntertainment.Visibility = ViewStates.Gone;
            }
            else
            {
                BindAmenity(viewHolder.ImgAmenityMeal, amenities.Meal);
                BindAmenity(viewHolder.ImgAmenityOutlet, amenities.Outlets);
                BindAmenity(viewHolder.ImgAmenityWifi, amenities.Wifi);
                BindAmenity(viewHolder.ImgAmenityEntertainment, amenities.Entertainment);
            }
        }

        /// <summary>
        /// A null baggage model hides both label and icon. Otherwise both follow Visible and share
        /// one parsed colour, used for the text and the icon tint.
        /// </summary>
        void BindBaggage(TextView label, ImageView imageView, LegBaggageViewModel viewModel)
        {
            if (viewModel == null)
            {
                label.Visibility = ViewStates.Gone;
                imageView.Visibility = ViewStates.Gone;
                return;
            }
            
            label.Visibility = viewModel.Visible.GetVisibilityOrGone();
            imageView.Visibility = viewModel.Visible.GetVisibilityOrGone();
            label.Text = viewModel.AmountText;
            var color = Color.ParseColor(viewModel.ForegroundColor);
            label.SetTextColor(color);
            imageView.SetColorFilter(color);
        }
        
        void BindAmenity(ImageView amenityImageView, LegAmenityViewModel viewModel)
        {
            // A missing model and a not-visible one both hide the icon.
            if (viewModel == null || viewModel.Visible == false)
            {
                amenityImageView.Visibility = ViewStates.Gone;
                return;
            }

            amenityImageView.Visibility = ViewStates.Visible;
            amenityImageView.SetColorFilter(Color.ParseColor(viewModel.ForegroundColor));
        }

        void AddHighlightViews(Google.Android.Flexbox.FlexboxLayout highlightsContainer, System.Collections.Generic.List<Core.AL.ViewModels.Screens.SearchResults.Offer.ExtraDetails.Highlights.HighlightViewModel> highlights)
        {
            // Old chips are removed first because the container is reused across rows; a null list
            // leaves it empty.
            highlightsContainer.RemoveAllViews();

            if (highlights == null) return;
            foreach (var highlight in highlights)
            {
                var tv = new TextView(highlightsContainer.Context);
                tv.SetTextColor(Color.White);
                tv.TextSize = 11;
                tv.SetTypeface(Typeface.Create(Typeface.SansSerif, TypefaceStyle.Bold), TypefaceStyle.Bold);
                // Each highlight becomes a bold 11sp label with 4dp side and 2dp top and bottom
                // padding. Its text and bordered rounded background use the highlight's colour.
                int padXdp = highlightsContainer.Context.ConvertDpToPx(4);
                int padYdp = highlightsContainer.Context.ConvertDpToPx(2);

                tv.Text = highlight.Text;
                var color = Color.ParseColor(highlight.HihghlightColor);
                tv.Background = DrawableUtils.GetBorderedRoundedRect(highlightsContainer.Context, color, 4, 1);
                tv.SetTextColor(color);
                tv.SetPadding(padXdp, padYdp, padXdp, padYdp);
                highlightsContainer.AddView(tv);
            }
        }

        void BindTotalHighlighting(SearchResultsItemViewHolder holder, IItineraryViewModel itny)
        {
            // The best total price gets a rounded background, white text and padding of 12dp left,
            // 6dp right and 4dp top and bottom. Other rows have background and padding removed,
            // which undoes this styling when a row is recycled.
            if (itny.IsBestTotalPrice)
            {
                var context = holder.ItemView.Context;
                holder.TxtPriceTotal.SetBackgroundResource(Resource.Drawable.rounded_background);
                holder.TxtPriceTotal.SetPadding(context.ConvertDpToPx(12), context.ConvertDpToPx(4), context.ConvertDpToPx(6), context.ConvertDpToPx(4));
                holder.TxtPriceTotal.SetTextColor(Color.White);
                var fullText = $"{itny.TotalPriceFormatted}{Environment.NewLine}{itny.TotalText}";
                var text = new SpannableString(fullText);
                text.SetSpan(fullText, 0, fullText.Length, SpanTypes.Paragraph);
                // Only the price part is bold: for a price text "€120" the span covers characters
                // 0 to 3, leaving the line break and the total label regular.
                text.SetSpan(new StyleSpan(TypefaceStyle.Bold), 0, itny.TotalPriceFormatted.Length, SpanTypes.ExclusiveExclusive);
                holder.TxtPriceTotal.TextFormatted = text;
            }
            else
            {
                holder.TxtPriceTotal.Background = null;
                holder.TxtPriceTotal.SetPadding(0, 0, 0, 0);
                var color = Color.ParseColor("#4A4A4A");
                holder.TxtPriceTotal.SetTextColor(color);
            }
        }

        void BindFavoriteItinerary(ItineraryFavoriteViewModel favoriteItinerary, SearchResultsItemViewHolder viewHolder)
        {
            BindExpiredState(favoriteItinerary, viewHolder);

            // Unviewed favourites get a further tint over the card background already assigned in
            // BindItemViewHolder.
            if (favoriteItinerary.IsViewed == false)
            {
                var tintColor = Color.ParseColor("#FDFAE3");
                var background = viewHolder.BoxContent.Background;
                background.SetColorFilterCompatAtop(tintColor);
                viewHolder.BoxContent.Background = background;
            }
        }

        void BindExpiredState(ItineraryFavoriteViewModel favoriteItinerary, SearchResultsItemViewHolder viewHolder)
        {
            // An expired favourite shows ExpiredText in the middle label and hides title and
            // checkmark. A live one restores both, because the recycled views may have been hidden
            // for an expired row.
            if (favoriteItinerary.IsExpired)
            {
                viewHolder.TxtMiddleInfo.Text = favoriteItinerary.ExpiredText;
                viewHolder.TxtTitle.Visibility = ViewStates.Gone;
                viewHolder.ImgCheckmark.Visibility = ViewStates.Gone;
            }
            else
            {
                viewHolder.TxtTitle.Visibility = ViewStates.Visible;
                viewHolder.ImgCheckmark.Visibility = favoriteItinerary.CheckMarkVisible.GetVisibilityOrGone();
            }

            viewHolder.TxtMiddleInfo.Visibility = favoriteItinerary.IsExpired.GetVisibilityOrGone();
        }

        /// <summary>
        /// The divider above the bottom button always shares the button's visibility.
        /// </summary>
        public void SetupBottomButton(SearchResultsItemViewHolder viewHolder, bool show, string buttonTitle)
        {
            var visibilityState = show.GetVisibilityOrGone();
            viewHolder.ViewDividerSimilar.Visibility = visibilityState;
            viewHolder.BtnBottom.Visibility = visibilityState;
            viewHolder.BtnBottom.Text = buttonTitle;
        }

        /// <summary>
        /// Package and per-leg rows never use the middle label, so it is cleared and hidden.
        /// </summary>
        void HideMiddleLabel(SearchResultsItemViewHolder viewHolder)
        {
            viewHolder.TxtMiddleInfo.Text = string.Empty;
            viewHolder.TxtMiddleInfo.Visibility = ViewStates.Gone;
        }
    }
}
