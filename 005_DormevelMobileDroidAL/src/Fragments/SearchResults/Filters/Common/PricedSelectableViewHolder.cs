/*
 * Holder and binding step shared by the filter lists. The holder finds the title, price and
 * checkmark views once and forwards each tap as the row's current position. BindFrom copies a row
 * view model onto those views.
 */
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Filters.ViewModels;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;
using System;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.Filters.Common
{
    public class PricedSelectableViewHolder : RecyclerView.ViewHolder
    {
        public TextView Title { get; }
        public TextView Price { get; }
        public ImageView CheckmarkIcon { get; }

        public PricedSelectableViewHolder(View itemView, Action<int> itemClick) : base(itemView)
        {
            Title = itemView.FindViewById<TextView>(Resource.Id.tv_title);
            Price = itemView.FindViewById<TextView>(Resource.Id.tv_price);
            CheckmarkIcon = itemView.FindViewById<ImageView>(Resource.Id.iv_check);

            // The position is read at tap time, so a recycled holder reports the row it shows now.
            // A null callback makes taps do nothing.
            itemView.Click += (s, e) => itemClick?.Invoke(BindingAdapterPosition);
        }
    }

    public static class PricedSelectableViewHolderExtensions
    {
        public static void BindFrom(this PricedSelectableViewHolder viewHolder, FilterRowViewModel viewModel)
        {
            var activeColor = Color.ParseColor(viewModel.ForeColor);

            // Inactive rows keep their colour but at alpha 128, about half opacity, so an opaque
            // red becomes a half-transparent red for both texts.
            if (!viewModel.IsActive)
                activeColor.A = 128;

            viewHolder.Title.Text = viewModel.RowTitle;
            viewHolder.Title.SetTextColor(activeColor);

            viewHolder.Price.Text = viewModel.PriceFormatted;
            viewHolder.Price.SetTextColor(activeColor);

            viewHolder.CheckmarkIcon.Visibility = viewModel.IsChecked.GetVisibility();
        }
    }
}
