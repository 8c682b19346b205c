/*
 * Row holder for airlines that adds a carrier image and a carrier text label to the priced,
 * selectable row. Both views are looked up once in the constructor, by the ids ivCarrier and
 * tvCarrierId.
 */
using Android.Views;
using Android.Widget;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Filters.ViewModels;
using Dormevel.Mobile.Droid.AL.Fragments.SearchResults.Filters.Common;
using System;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.Filters.Airlines
{
    public class ImageSelectableViewHolder : PricedSelectableViewHolder
    {
        public ImageView CarrierIcon;
        public TextView CarrierId;

        public ImageSelectableViewHolder(View itemView, Action<int> itemClick) : base(itemView, itemClick)
        {
            CarrierIcon = itemView.FindViewById<ImageView>(Resource.Id.ivCarrier);
            CarrierId = itemView.FindViewById<TextView>(Resource.Id.tvCarrierId);
        }
    }
}
