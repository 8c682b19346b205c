/*
 * Binds a list of orders to trip rows and is built to be extended. Subclasses override
 * GetItemCount, GetOrderByPosition and OnClick, and reuse InflateView and _orders.
 * OnBindViewHolder reads the order through the virtual GetOrderByPosition, so a subclass's
 * position offset also applies to the base binding. UpdateOrders diffs the old list against the
 * new one and then swaps it in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.MyTripsScreen;
using Dormevel.Mobile.Core.AL.ViewModels.Widgets.OrderWidget;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Droid.AL.Adapters.DifferenceUtil;
using Dormevel.Mobile.Droid.AL.Adapters.ViewHolders;

namespace Dormevel.Mobile.Droid.AL.Adapters
{
    public class TripsAdapter : RecyclerView.Adapter
    {
        private ILogger _logger;

        /// <summary>
        /// Protected so that subclasses can read the order count. Null input is always replaced by
        /// an empty list.
        /// </summary>
        protected List<OrderListItemViewModel> _orders;

        protected ILogger Logger => _logger ?? (_logger = App.IoCContainer.Resolve<ILogger>());

        public List<OrderListItemViewModel> Orders => _orders;

        public event EventHandler<int> ItemClick;

        public TripsAdapter(List<OrderListItemViewModel> orders)
        {
            _orders = orders ?? new List<OrderListItemViewModel>();
        }

        public void UpdateOrders(List<OrderListItemViewModel> orders)
        {
            // The diff is calculated before the swap, because the callback needs both the old and
            // the new list.
            OrderListDiffCallback callback = new(_orders, orders);
            DiffUtil.DiffResult diffResult = DiffUtil.CalculateDiff(callback);

            _orders = orders ?? new List<OrderListItemViewModel>();
            diffResult.DispatchUpdatesTo(this);
            // This follows the dispatched diff and rebinds every visible row as well.
            NotifyDataSetChanged();
        }

        public override int ItemCount => GetItemCount();

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            try
            {
                // Returns null when the position falls outside the list, for example at a
                // subclass's widget row.
                var currentItem = GetOrderByPosition(position);

                // Holders of any other type are left untouched.
                if (holder is not TripViewHolder viewHolder) return;
                if (currentItem != null)
                    BindTripItem(viewHolder, currentItem);
            }
            catch (Exception exception)
            {
                // Exceptions are logged and swallowed, so one bad row does not crash the list.
                Logger.Error(nameof(TripsAdapter), exception.Message, exception);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Every view type reaching here gets a TripViewHolder. Subclasses intercept their own
            // types before calling this.
            return new TripViewHolder(InflateView(parent, viewType), OnClick);
        }

        /// <summary>
        /// Uses the layout id as the only view type, which OnCreateViewHolder inflates.
        /// </summary>
        public override int GetItemViewType(int position) => Resource.Layout.trip_list_item;

        protected virtual int GetItemCount() => _orders.Count;

        protected virtual void OnClick(int position)
        {
            ItemClick?.Invoke(this, position);
        }

        protected virtual OrderListItemViewModel GetOrderByPosition(int position) => _orders.ElementAtOrDefault(position);

        /// <summary>
        /// Passing false for attachToRoot lets RecyclerView attach the inflated view itself.
        /// </summary>
        protected View InflateView(ViewGroup parent, int viewType) => LayoutInflater.From(parent.Context).Inflate(viewType, parent, false);

        private void BindTripItem(TripViewHolder viewHolder, OrderListItemViewModel currentItem)
        {
            viewHolder.DepartLabel.Text = AppStrings.MyTrips_Depart_Label;
            viewHolder.RouteTitle.Text = currentItem.Title;
            viewHolder.ReturnLabel.Text = currentItem.ArriveLabel;
            viewHolder.ScheduleChangeLabel.Text = currentItem.ScheduleChangeContent;
            viewHolder.ReturnDate.Text = currentItem.ArriveDateTime;
            viewHolder.DepartDate.Text = currentItem.DepartureDateTime;

            // Invisible keeps the active line's space, while the schedule-change view below uses
            // Gone and collapses.
            viewHolder.ActiveLine.Visibility = currentItem.IsActiveTrip ? ViewStates.Visible : ViewStates.Invisible;
            viewHolder.ViewScheduleChange.Visibility = currentItem.IsScheduleChange ? ViewStates.Visible : ViewStates.Gone;
            viewHolder.FreeChangeView.Bind(currentItem.FreeDateChange);
        }
    }
}
