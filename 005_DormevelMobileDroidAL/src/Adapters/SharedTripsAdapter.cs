/*
 * Lists shared trips in a RecyclerView, optionally preceded by one widget row whose layout depends
 * on the type of the view model's OrderWidget. GetWidgetViewType decides whether a widget exists,
 * and that answer drives the item count, the view type and the offset from positions to orders, so
 * the three stay consistent. Layout resource ids double as view types, which OnCreateViewHolder
 * inflates directly. Every holder reports clicks through OnClick to ItemClick. Binding errors are
 * logged instead of thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.MyTripsScreen;
using Dormevel.Mobile.Core.AL.ViewModels.Widgets.OrderWidget;
using Dormevel.Mobile.Core.BL.Data.Enums;
using GlobalConstants = Dormevel.Mobile.Core.GlobalConstants;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Droid.AL.Adapters.DifferenceUtil;
using Dormevel.Mobile.Droid.AL.Adapters.ViewHolders;

namespace Dormevel.Mobile.Droid.AL.Adapters
{
    public class SharedTripsAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Holds the current orders and is replaced wholesale by UpdateTrips. Both writers
        /// substitute an empty list for null, so it is never null.
        /// </summary>
        private List<SharedTripListItemViewModel> _orders;
        private SharedTripsScreenViewModel _viewModel;
        private TripWidgetViewHolderBinder _widgetBinder;
        private ILogger _logger;

        public List<SharedTripListItemViewModel> Orders => _orders;
        
        /// <summary>
        /// The logger is resolved from the container on first use and then reused.
        /// </summary>
        protected ILogger Logger => _logger ?? (_logger = App.IoCContainer.Resolve<ILogger>());
        
        /// <summary>
        /// Equals the number of orders, plus one when a widget row is present.
        /// </summary>
        public override int ItemCount => GetItemCount();

        /// <summary>
        /// Raised with the clicked adapter position. When a widget is present, that position
        /// includes the widget row.
        /// </summary>
        public event EventHandler<int> ItemClick;

        public SharedTripsAdapter(SharedTripsScreenViewModel viewModel, List<SharedTripListItemViewModel> items)
        {
            _orders = items ?? new List<SharedTripListItemViewModel>();
            _viewModel = viewModel;
            _widgetBinder = new TripWidgetViewHolderBinder(OrderTypeEnum.Shared);
        }

        public void UpdateTrips(List<SharedTripListItemViewModel> trips)
        {
            // The diff must be computed against the old list before _orders is replaced, because
            // the callback compares the two lists.
            SharedTripListDiffCallback callback = new(_orders, trips);
            DiffUtil.DiffResult diffResult = DiffUtil.CalculateDiff(callback);

            _orders = trips ?? new List<SharedTripListItemViewModel>();
            diffResult.DispatchUpdatesTo(this);
            // After the diff updates are dispatched, this also rebinds every visible row.
            NotifyDataSetChanged();
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            try
            {
                // Position 0 enters this branch even without a widget. In that case the holder is
                // a SharedTripViewHolder and binds the first order, since no offset applies.
                if (IsWidgetPosition(position))
                {
                    // The widget binder also receives the number of orders.
                    if (holder is SharedFlightWidgetViewHolder viewHolder)
                        _widgetBinder.BindSharedFlightWidget(_viewModel.OrderWidget as SharedFlightWidgetViewModel, viewHolder, _orders.Count);
                    else if (holder is SharedTripWidgetViewHolder sharedTripWidget)
                        _widgetBinder.BindSharedTripWidget(_viewModel.OrderWidget as SharedTripWidgetViewModel, sharedTripWidget, _orders.Count);
                    else if (holder is SharedTripViewHolder sharedTripViewHolder)
                        BindSharedTripItem(sharedTripViewHolder, position);
                }
                else
                {
                    if (holder is SharedTripViewHolder sharedTripViewHolder)
                    {
                        BindSharedTripItem(sharedTripViewHolder, position);
                    }
                }
            }
            catch (Exception exception)
            {
                // Any exception is logged with its message and swallowed, which can leave the
                // holder only partly bound.
                Logger.Error(nameof(SharedTripsAdapter), exception.Message, exception);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // viewType is a layout id, so it is inflated as is. Passing false lets RecyclerView
            // attach the view itself.
            View view = LayoutInflater.From(parent.Context).Inflate(viewType, parent, false);

            if (viewType == Resource.Layout.shared_flight_widget_list_item)
                return new SharedFlightWidgetViewHolder(view, OnClick);

            if (viewType == Resource.Layout.shared_trip_widget_list_item)
                return new SharedTripWidgetViewHolder(view, OnClick);

            // Any other type, including the plain list layout, becomes a shared trip row.
            return new SharedTripViewHolder(view, OnClick);
        }

        public override int GetItemViewType(int position)
        {
            // Without a widget, position 0 falls through to the plain trip layout.
            if (IsWidgetPosition(position))
            {
                var (hasWidget, widgetType) = GetWidgetViewType();
                if (hasWidget)
                    return widgetType;
            }

            return Resource.Layout.shared_trip_list_item;
        }

        protected virtual void OnClick(int position)
        {
            ItemClick?.Invoke(this, position);
        }

        private (bool hasWidget, int viewType) GetWidgetViewType()
        {
            if (_viewModel?.OrderWidget is SharedFlightWidgetViewModel)
                return (true, Resource.Layout.shared_flight_widget_list_item);

            if (_viewModel?.OrderWidget is SharedTripWidgetViewModel)
                return (true, Resource.Layout.shared_trip_widget_list_item);

            // The -1 is never used because callers read viewType only when hasWidget is true.
            return (false, -1);
        }

        private int GetItemCount()
        {
            var itemCount = _orders.Count;

            if (GetWidgetViewType().hasWidget)
                itemCount++;

            return itemCount;
        }

        private SharedTripListItemViewModel GetOrderByPosition(int position)
        {
            // With a widget, position 3 maps to index 2 and position 0 maps to -1, which
            // ElementAtOrDefault turns into null. Without a widget, position 3 maps to index 3.
            // Out-of-range indexes also give null.
            return _orders.ElementAtOrDefault(GetWidgetViewType().hasWidget ? position - 1 : position);
        }

        private bool IsWidgetPosition(int position)
        {
            // Only the position is tested here, so callers check separately whether a widget
            // exists.
            return position == 0;
        }

        private void BindSharedTripItem(SharedTripViewHolder viewHolder, int position)
        {
            var currentItem = GetOrderByPosition(position);

            // A null order is skipped, and the recycled holder keeps whatever it showed before.
            if (currentItem == null) return;

            viewHolder.DepartLabel.Text = AppStrings.MyTrips_Depart_Label;
            viewHolder.ReturnLabel.Text = currentItem.ArriveLabel;
            viewHolder.TxtSharedByLabel.Text = currentItem.MakerName;

            // Unviewed trips get a yellow card and viewed ones a white card.
            viewHolder.BoxCard.SetCardBackgroundColor(Color.ParseColor(currentItem.IsViewed ? GlobalConstants.Color.White : GlobalConstants.Color.Yellow));
            viewHolder.RouteTitle.Text = currentItem.Title;
            viewHolder.DepartDate.Text = currentItem.DepartureDateTime;
            viewHolder.ReturnDate.Text = currentItem.ArriveDateTime;
            // Invisible hides the mute icon but keeps its space in the layout.
            viewHolder.ImgNotificationsIcon.Visibility = currentItem.IsMuted ? ViewStates.Visible : ViewStates.Invisible;
        }
    }


}
