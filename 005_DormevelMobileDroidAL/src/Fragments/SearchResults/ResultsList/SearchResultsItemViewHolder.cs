/*
 * Looks up and keeps the views of one itinerary card, so the results adapter can bind them without
 * searching again, and wires the card's three taps to callbacks supplied by that adapter. The leg
 * rows sit in a nested list with their own SearchResultsLegsAdapter. That adapter gets the same
 * card-tap callback, so a tap on a leg and a tap on the card's free area reach the same handler.
 * The nested adapter reports the position held in its ParentLayoutPosition, not one read from this
 * holder, so whoever binds the card has to keep that position current.
 */
using System;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Google.Android.Flexbox;
using Google.Android.Material.Internal;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.ResultsList
{
    /// <summary>
    /// Holds the views of one itinerary card: header with title and prices, the leg rows, the
    /// amenities and baggage line, highlight tags and the bottom button. The callbacks get the
    /// card's layout position read at tap time; a null callback leaves that tap unhandled.
    /// </summary>
    public class SearchResultsItemViewHolder : RecyclerView.ViewHolder
    {
        public View BoxHeader { get; }
        public View BoxContent { get; }
        public TextView TxtTitle { get; }
        public ImageView ImgCheckmark { get; }
        public CheckableImageButton FavoriteButton { get; }
        public TextView TxtFrom { get; }
        public TextView TxtPrice { get; }
        public TextView TxtPriceTotal { get; }
        public TextView TxtMiddleInfo { get; }
        public TextView TxtAdditional { get; }

        public RecyclerView RecyclerLegs { get; }
        /// <summary>
        /// Created once per holder and kept across rebinds. Because leg taps report its
        /// ParentLayoutPosition, whoever binds the card sets that position together with the legs.
        /// </summary>
        public SearchResultsLegsAdapter LegsAdapter { get; }

        public View BoxAmenities { get; }
        public TextView TxtCarryOnBaggage { get; }
        public ImageView ImgCarryOnBaggage { get; }
        public TextView TxtCheckedBaggage { get; }
        public ImageView ImgCheckedBaggage { get; }
        public ImageView ImgAmenityMeal { get; }
        public ImageView ImgAmenityOutlet { get; }
        public ImageView ImgAmenityWifi { get; }
        public ImageView ImgAmenityEntertainment { get; }

        public FlexboxLayout HighlightsContainer { get; }
        public View ViewDividerSimilar { get; }
        public Button BtnBottom { get; }

        /// <summary>
        /// itemClick is shared with the legs adapter, while bottomButtonClick and
        /// favoriteButtonClick each serve one view.
        /// </summary>
        public SearchResultsItemViewHolder(View itemView, Action<int> itemClick, Action<int> bottomButtonClick, Action<CheckableImageButton, int> favoriteButtonClick)
            : base(itemView)
        {
            // All lookups run once per created holder, not on each bind. A view missing from the
            // inflated layout yields null here.
            BoxHeader = itemView.FindViewById(Resource.Id.boxHeader);
            BoxContent = itemView.FindViewById(Resource.Id.boxContent);
            TxtTitle = itemView.FindViewById<TextView>(Resource.Id.txtTitle);
            ImgCheckmark = itemView.FindViewById<ImageView>(Resource.Id.imgCheckmark);
            FavoriteButton = itemView.FindViewById<CheckableImageButton>(Resource.Id.btnFavorite);
            TxtFrom = itemView.FindViewById<TextView>(Resource.Id.txtFrom);
            TxtPrice = itemView.FindViewById<TextView>(Resource.Id.txtPrice);
            TxtPriceTotal = itemView.FindViewById<TextView>(Resource.Id.txtPriceTotal);
            TxtMiddleInfo = itemView.FindViewById<TextView>(Resource.Id.txtMiddleInfo);
            TxtAdditional = itemView.FindViewById<TextView>(Resource.Id.txtAdditional);

            RecyclerLegs = itemView.FindViewById<RecyclerView>(Resource.Id.recyclerLegs);

            BoxAmenities = itemView.FindViewById(Resource.Id.boxAmenities);
            TxtCarryOnBaggage = itemView.FindViewById<TextView>(Resource.Id.txtCarryOnBaggage);
            ImgCarryOnBaggage = itemView.FindViewById<ImageView>(Resource.Id.imgCarryOnBaggage);
            TxtCheckedBaggage = itemView.FindViewById<TextView>(Resource.Id.txtCheckedBaggage);
            ImgCheckedBaggage = itemView.FindViewById<ImageView>(Resource.Id.imgCheckedBaggage);
            ImgAmenityMeal = itemView.FindViewById<ImageView>(Resource.Id.imgAmenityMeal);
            ImgAmenityOutlet = itemView.FindViewById<ImageView>(Resource.Id.imgAmenityOutlet);
            ImgAmenityWifi = itemView.FindViewById<ImageView>(Resource.Id.imgAmenityWifi);
            ImgAmenityEntertainment = itemView.FindViewById<ImageView>(Resource.Id.imgAmenityEntertainment);

            HighlightsContainer = itemView.FindViewById<FlexboxLayout>(Resource.Id.highlightsContainer);
            ViewDividerSimilar = itemView.FindViewById(Resource.Id.viewDividerSimilar);
            BtnBottom = itemView.FindViewById<Button>(Resource.Id.btnBottom);

            // The legs list takes the taps on its rows, so it reports them as a tap on this card.
            LegsAdapter = new SearchResultsLegsAdapter(itemClick);
            // The nested list needs its own layout manager before it lays out any rows. A vertical
            // LinearLayoutManager stacks the legs in list order.
            RecyclerLegs.SetLayoutManager(new LinearLayoutManager(itemView.Context));
            RecyclerLegs.SetAdapter(LegsAdapter);

            // Taps on the card's own area come here. Taps that land on a leg row are taken by that
            // row's listener and arrive through LegsAdapter instead.
            itemView.Click += (s, e) => itemClick?.Invoke(LayoutPosition);
            BtnBottom.Click += (s, e) => bottomButtonClick?.Invoke(LayoutPosition);
            // The handler receives the button itself as well as the position, so it can act on
            // that exact view.
            FavoriteButton.Click += (s, e) => favoriteButtonClick?.Invoke(FavoriteButton, LayoutPosition);
        }
    }
}
