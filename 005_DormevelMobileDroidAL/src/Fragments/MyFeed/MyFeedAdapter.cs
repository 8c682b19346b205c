/*
 * Shows the feed items of a FeedViewModel in a RecyclerView and turns row taps and swipe actions
 * into view-model calls. UpdateData copies the view model's FeedItems into a private list. Every
 * count, bind and action reads that copy through GetItemByPosition, so the rows change only when
 * UpdateData runs. Binding is split into icon, body and prediction steps, and each step sets
 * visibility in both branches because holders are reused. The delete and track actions await the
 * view model, then refresh either through the parent's action or by notifying the adapter itself.
 */
using System;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using System.Collections.Generic;
using System.Linq;
using Android.Widget;
using Android.Graphics;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs.Feed;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Droid.AL.CustomUI;
using Dormevel.Mobile.Core;

namespace Dormevel.Mobile.Droid.AL.Fragments.MyFeed
{
    public class MyFeedAdapter : RecyclerView.Adapter, IRowActionsInstantiator
    {
        private FeedViewModel _viewModel;
        private ILogger _logger;
        private readonly List<FeedItemViewModel> _items;
        /// <summary>
        /// Held weakly so the adapter does not keep the parent's delegate alive. When the target is
        /// gone, OnDeleteItem falls back to refreshing the adapter itself.
        /// </summary>
        private readonly WeakReference<Action> _parentRefreshAction;

        public MyFeedAdapter(Action parentRefreshAction, FeedViewModel viewModel, ILogger logger)
        {
            _parentRefreshAction = new WeakReference<Action>(parentRefreshAction);
            _viewModel = viewModel;
            _logger = logger;
            _items = new List<FeedItemViewModel>();
        }

        public void UpdateData()
        {
            // Clearing first means a null view model or an empty FeedItems leaves zero rows
            // instead of stale ones.
            _items.Clear();

            if (_viewModel?.FeedItems != null && _viewModel.FeedItems.Count > 0)
                _items.AddRange(_viewModel.FeedItems);

            NotifyDataSetChanged();
        }

        public override int ItemCount => _items.Count;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            try
            {
                // Positions past the copied list are ignored. Exceptions during binding are logged
                // and swallowed, so a failing item leaves the row with whatever was bound before.
                if (position > (ItemCount - 1))
                    return;

                var viewHolder = holder as MyFeedViewHolder;
                var cellViewModel = GetItemByPosition(position);

                if (viewHolder == null || cellViewModel == null)
                    return;

                BindItemIcon(viewHolder, cellViewModel);
                BindBody(viewHolder, cellViewModel);
                BindPredict(viewHolder, cellViewModel);
            }
            catch (Exception e)
            {
                _logger.Error(nameof(MyFeedAdapter), e.Message, e);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Inflate the layout of the list item
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.list_item_my_feed, parent, false);


            // Create ViewHolder
            MyFeedViewHolder viewHolder = new MyFeedViewHolder(itemView, OnClick);

            return viewHolder;
        }

        public bool CanShowUnderlayButton(int position)
        {
            // Swipe buttons are allowed only while the item's InteractionEnabled is true. A
            // missing item yields false. This is also how an item whose delete is pending is kept
            // from being swiped again.
            return GetItemByPosition(position)?.InteractionEnabled ?? false;
        }

        public void InstantiateUnderlayButton(RecyclerView.ViewHolder viewHolder, List<UnderlayButton> underlayButtons)
        {
            // LayoutPosition can be out of range for a row that is being laid out or removed. In
            // that case GetItemByPosition returns null and no buttons are added.
            var item = GetItemByPosition(viewHolder.LayoutPosition);
            if (item == null)
                return;

            underlayButtons.Add(new UnderlayButton(new Java.Lang.String(AppStrings.Feed_Action_DeleteText), Android.Graphics.Color.ParseColor("#FA6C7D"), OnDeleteItem));

            // The second label follows IsTrackable at swipe time: Untrack for a tracked item,
            // Track otherwise.
            var trackTitle = item.IsTrackable ? AppStrings.Feed_Action_UntrackText : AppStrings.Feed_Action_TrackText;
            underlayButtons.Add(new UnderlayButton(new Java.Lang.String(trackTitle), Android.Graphics.Color.ParseColor(GlobalConstants.Color.Blue), OnTrackItem));
        }

        private void BindItemIcon(MyFeedViewHolder viewHolder, FeedItemViewModel cellViewModel)
        {
            // Visibility is reset first because a reused holder may still be Invisible from an
            // earlier item. The default case uses Invisible, which keeps the icon's space so the
            // text does not shift.
            viewHolder.ItemIcon.Visibility = ViewStates.Visible;
            switch (cellViewModel.ItemType)
            {
                case AirFareFeedType.PriceChanged:
                    viewHolder.ItemIcon.SetImageResource(cellViewModel.IsFeedPriceUpTrend ? Resource.Drawable.item_feed_new_high_price : Resource.Drawable.item_feed_new_low_price);
                    break;
                case AirFareFeedType.CabinChange:
                    viewHolder.ItemIcon.SetImageResource(Resource.Drawable.item_feed_booking_cabin);
                    break;
                default:
                    viewHolder.ItemIcon.Visibility = ViewStates.Invisible;
                    break;
            }
            // The new-item indicator is driven by the negated IsFeedItemViewed flag on every bind.
            viewHolder.NewItemIndicator.Visibility = (!cellViewModel.IsFeedItemViewed).GetVisibilityOrGone();
        }

        private void BindBody(MyFeedViewHolder viewHolder, FeedItemViewModel cellViewModel)
        {
            viewHolder.TitleText.Text = cellViewModel.ItemTypeDescriptionText;
            viewHolder.FoundDateText.Text = cellViewModel.FeedDatePostedFormatted;
            viewHolder.RouteText.Text = cellViewModel.Legs;
            viewHolder.RouteDatesText.Text = cellViewModel.TripDates;
            viewHolder.PriceFromText.Text = cellViewModel.FeedPriceFormattedText;
            viewHolder.TrendText.Text = cellViewModel.FeedTrendFormattedText;
            viewHolder.CabinText.Text = cellViewModel.CabinTypeTitle;

            // Both branches set the trend views' visibility, so a reused holder never keeps
            // another item's arrow or colour.
            if (cellViewModel.IsFeedPriceAnyTrend)
            {
                viewHolder.TrendIcon.SetImageResource(cellViewModel.IsFeedPriceUpTrend ? Resource.Drawable.ic_trend_up : Resource.Drawable.ic_trend_down);
                viewHolder.TrendText.SetTextColor(Android.Graphics.Color.ParseColor(cellViewModel.FeedPriceTrendColor));
                viewHolder.TrendIcon.Visibility = ViewStates.Visible;
                viewHolder.TrendText.Visibility = ViewStates.Visible;
            }
            else
            {
                viewHolder.TrendIcon.Visibility = ViewStates.Gone;
                viewHolder.TrendText.Visibility = ViewStates.Gone;
            }
        }

        private void BindPredict(MyFeedViewHolder viewHolder, FeedItemViewModel cellViewModel)
        {
            // One visibility value derived from ShowPricePredict is applied to all four prediction
            // views. Their texts are set only when shown; hidden views may keep an earlier item's
            // text but are not displayed.
            var viewsVisibility = cellViewModel.ShowPricePredict.GetVisibilityOrGone();
            viewHolder.PricePredictBackground.Visibility = viewsVisibility;
            viewHolder.PricePredictImage.Visibility = viewsVisibility;
            viewHolder.PricePredictTitleText.Visibility = viewsVisibility;
            viewHolder.PricePredictValueText.Visibility = viewsVisibility;

            if (cellViewModel.ShowPricePredict)
            {
                viewHolder.PricePredictTitleText.Text = cellViewModel.PricePredictStaticText;
                viewHolder.PricePredictValueText.Text = cellViewModel.PredictAdvice;
                viewHolder.PricePredictValueText.SetTextColor(Android.Graphics.Color.ParseColor(cellViewModel.PredictAdviceTextColor));
            }
        }

        private FeedItemViewModel GetItemByPosition(int position)
        {
            // ElementAtOrDefault returns null for any index below zero or at or past the count
            // (for example position 5 in a four-item list), so callers need only a null check.
            return _items.ElementAtOrDefault(position);
        }

        private void OnClick(int position)
        {
            var item = GetItemByPosition(position);
            _viewModel?.OnItemSelected(item);
        }

        private async void OnDeleteItem(int position)
        {
            if (_viewModel == null)
                return;

            var model = GetItemByPosition(position);

            if (model == null)
                return;
            bool deleted = false;
            try
            {
                // Disabling interaction first makes CanShowUnderlayButton return false for this
                // item until the delete finishes.
                model.InteractionEnabled = false;
                deleted = await _viewModel.OnDeleteItemSelected(model);
            }
            catch (Exception e)
            {
                _logger.Error(nameof(MyFeedAdapter), e.Message, e);
            }
            finally
            {
                // While the parent's action is alive, it does the reload. Otherwise the adapter
                // recopies the view model's items after a successful delete, or only redraws when
                // the delete returned false or threw.
                if (_parentRefreshAction.TryGetTarget(out var r))
                    r?.Invoke();
                else
                {
                    if (deleted)
                        UpdateData();
                    else
                        NotifyDataSetChanged();
                }
                // Runs on the same model object whatever the outcome, so a failed delete leaves
                // the item swipeable again.
                model.InteractionEnabled = true;
            }
        }

        private async void OnTrackItem(int position)
        {
            if (_viewModel == null)
                return;

            try
            {
                // Every item is locked through the view model for the whole call, not only the
                // tapped one. They are unlocked in finally even if the call throws, and then only
                // the acted-on row is rebound.
                _viewModel.SetInteractionEnabledForAll(false);

                var model = GetItemByPosition(position);
                await _viewModel.OnTrackItemSelected(model);
            }
            catch (Exception ex)
            {
                _logger.Error(nameof(MyFeedAdapter), ex.Message, ex);
            }
            finally
            {
                _viewModel.SetInteractionEnabledForAll(true);
                NotifyItemChanged(position);
            }
        }
    }
}
