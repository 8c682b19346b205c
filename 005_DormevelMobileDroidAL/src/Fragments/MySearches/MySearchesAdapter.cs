/*
 * Shows saved searches as two sections, starred first and unstarred second. Each section is
 * preceded by a header row that exists only when the section has items. UpdateData copies both
 * lists from the view model, and ItemCount, GetItemViewType and GetItemByPosition each derive the
 * same flat row layout from the two counts, so they must stay in step. Item rows forward taps and
 * alert-button taps to the view model. A swipe offers a remove action, after which the list is
 * refreshed through the parent or by the adapter.
 */
using System;
using System.Collections.Generic;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs.MySearches;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Droid.AL.CustomUI;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;

namespace Dormevel.Mobile.Droid.AL.Fragments.MySearches
{
    public class MySearchesAdapter : RecyclerView.Adapter, IRowActionsInstantiator
    {
        private readonly MySearchesViewModel _viewModel;
        private readonly ILogger _logger;
        private readonly List<MySearchItemViewModel> _starred;
        private readonly List<MySearchItemViewModel> _unstarred;
        private readonly WeakReference<Action> _parentRefreshAction;

        public MySearchesAdapter(Action parentRefreshAction, MySearchesViewModel viewModel, ILogger logger)
        {
            _parentRefreshAction = new WeakReference<Action>(parentRefreshAction);
            _viewModel = viewModel;
            _logger = logger;
            _starred = new List<MySearchItemViewModel>();
            _unstarred = new List<MySearchItemViewModel>();
        }

        public void UpdateData()
        {
            _starred.Clear();
            _unstarred.Clear();

            if (_viewModel?.StarredItems != null && _viewModel.StarredItems.Count > 0)
                _starred.AddRange(_viewModel.StarredItems);

            if (_viewModel?.UnstarredItems != null && _viewModel.UnstarredItems.Count > 0)
                _unstarred.AddRange(_viewModel.UnstarredItems);

            NotifyDataSetChanged();
        }

        /// <summary>
        /// Example: with 2 starred and 3 unstarred items this is 2 + 3 + 1 + 1 = 7. Row 0 is the
        /// starred header, rows 1–2 are starred, row 3 is the unstarred header and rows 4–6 are
        /// unstarred. An empty section adds no header.
        /// </summary>
        public override int ItemCount => _starred.Count + _unstarred.Count + (_starred.Count > 0 ? 1 : 0) + (_unstarred.Count > 0 ? 1 : 0);

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            try
            {
                if (position > (ItemCount - 1))
                    return;

                // Dispatch is by holder type, which OnCreateViewHolder chose from GetItemViewType.
                // Exceptions are logged and swallowed.
                if (holder is MySearchesItemViewHolder)
                {
                    var viewHolder = (MySearchesItemViewHolder)holder;
                    var cellViewModel = GetItemByPosition(position);
                    if (cellViewModel != null)
                        BindItem(viewHolder, position);
                    return;
                }

                if (holder is MySearchesHeaderViewHolder)
                {
                    var viewHolder = (MySearchesHeaderViewHolder)holder;
                    BindHeader(viewHolder, position);
                    return;
                }
            }
            catch (Exception ex)
            {
                _logger.Error(nameof(MySearchesAdapter), ex.Message, ex);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // The layout resource id doubles as the view type, so this check and GetItemViewType
            // must use the same ids. Any other value produces an item row.
            if (viewType == Resource.Layout.list_item_headers)
            {
                View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.list_item_headers, parent, false);
                var viewHolder = new MySearchesHeaderViewHolder(itemView);
                return viewHolder;
            }
            else
            {
                View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.list_item_my_searches, parent, false);
                var viewHolder = new MySearchesItemViewHolder(itemView, OnClick, AlertButtonClick);
                return viewHolder;
            }
        }

        public override int GetItemViewType(int position)
        {
            // With no starred items, IsUnstarredHeader(0) is true, so row 0 becomes the unstarred
            // header.
            if (IsStarredHeader(position) || IsUnstarredHeader(position))
                return Resource.Layout.list_item_headers;
            else
                return Resource.Layout.list_item_my_searches;
        }

        public async void DeleteItem(int position)
        {
            var item = GetItemByPosition(position);
            if (item == null || _viewModel == null)
                return;
                bool deleted = false;
            try
            {
                // Disabling interaction makes CanShowUnderlayButton false for this item while the
                // delete is pending.
                item.InteractionEnabled = false;
                deleted = await _viewModel.OnDeleteItemSelected(item);
            }
            catch (Exception ex)
            {
                _logger.Error(nameof(MySearchesAdapter), ex.Message, ex);
            }
            finally
            {
                // Prefers the parent's action while it is alive. Otherwise the adapter recopies
                // both lists after a successful delete, or only redraws after a failure.
                if (_parentRefreshAction.TryGetTarget(out var r))
                    r?.Invoke();
                else
                {
                if (deleted)
                    UpdateData();
                else
                    NotifyDataSetChanged();
                }
                // Restored on the same object whatever the outcome.
                item.InteractionEnabled = true;
            }
        }

        public void InstantiateUnderlayButton(RecyclerView.ViewHolder viewHolder, List<UnderlayButton> underlayButtons)
        {
            var item = GetItemByPosition(viewHolder.LayoutPosition);
            if (item == null)
                return;

            // A single swipe action, wired to DeleteItem. Header rows get no buttons because
            // GetItemByPosition returns null for them.
            underlayButtons.Add(new UnderlayButton(new Java.Lang.String(AppStrings.MySearches_RemoveActionTitle), Android.Graphics.Color.ParseColor("#FA6C7D"), DeleteItem));
        }

        public bool CanShowUnderlayButton(int position)
        {
            return GetItemByPosition(position)?.InteractionEnabled ?? false;
        }

        #region Support functions

        private async void AlertButtonClick(int position, ImageButton imageButton)
        {
            if (_viewModel == null)
                return;
            var item = GetItemByPosition(position);
            if (item == null)
                return;
            
            try
            {
                // While the call is pending, the button is disabled and shows the opposite of the
                // current tracking state. Afterwards it shows whatever IsTrackable holds, so the
                // image reverts if the state did not change.
                imageButton.Enabled = false;
                imageButton.SetImageResource(!item.IsTrackable ? Resource.Drawable.ic_track_active_icon : Resource.Drawable.ic_track_inactive_icon);
                await _viewModel.OnTrackItemSelected(item);
            }
            catch (Exception e)
            {
                _logger.Error(nameof(MySearchesAdapter), e.Message, e);
            }
            finally
            {
                imageButton.SetImageResource(item.IsTrackable ? Resource.Drawable.ic_track_active_icon : Resource.Drawable.ic_track_inactive_icon);
                imageButton.Enabled = true;
            }
        }

        private void OnClick(int position)
        {
            var item = GetItemByPosition(position);
            _viewModel?.OnItemSelected(item);
        }

        private MySearchItemViewModel GetItemByPosition(int position)
        {
            // Row 0 is always a header when any rows exist, so it never maps to an item.
            if (position <= 0)
                return null;

            // Example with 2 starred and 3 unstarred: row 2 becomes 1 and returns _starred[1]. Row
            // 4 becomes 3, misses the starred range, drops to 2 and then 0, and returns
            // _unstarred[0]. Row 3 ends at -1 and returns null because it is a header.
            position -= 1;

            if (_starred.Count > position && position >= 0)
                return _starred[position];

            // The first decrement skipped whichever header sits at row 0. When the starred section
            // exists, the unstarred header comes after it and must be skipped as well.
            if (_starred.Count > 0)
                position -= 1;

            position -= _starred.Count;

            if (_unstarred.Count > position && position >= 0)
                return _unstarred[position];

            return null;
        }

        private bool IsStarredHeader(int position)
        {
            return position == 0 && _starred.Count > 0;
        }

        private bool IsUnstarredHeader(int position)
        {
            // The unstarred header's row is the starred count plus one for the starred header if
            // present: row 3 with two starred items, row 0 with none.
            position -= _starred.Count;

            if (_starred.Count > 0)
                position -= 1;

            return position == 0;
        }
        #endregion

        #region CellViewModel bind

        private void BindHeader(MySearchesHeaderViewHolder viewHolder, int position)
        {
            if (IsStarredHeader(position))
            {
                viewHolder.HeaderLayout.Visibility = ViewStates.Visible;
                viewHolder.HeaderTitle.Visibility = ViewStates.Visible;
                viewHolder.HeaderTitle.SetText(_viewModel.StarredSearchesLabelText, TextView.BufferType.Normal);
                viewHolder.HeaderDescription.Visibility = ViewStates.Gone;
            }
            else if (IsUnstarredHeader(position))
            {
                viewHolder.HeaderLayout.Visibility = ViewStates.Visible;
                viewHolder.HeaderTitle.Visibility = ViewStates.Visible;
                viewHolder.HeaderTitle.SetText(_viewModel.OtherSearchesLabelText, TextView.BufferType.Normal);
                viewHolder.HeaderDescription.Visibility = ViewStates.Visible;
                viewHolder.HeaderDescription.SetText(_viewModel.OtherSearchesDetailsText, TextView.BufferType.Normal);
            }
            else
            {
                // Reached only for a position that is neither header; the whole header row is
                // hidden.
                viewHolder.HeaderLayout.Visibility = ViewStates.Gone;
                viewHolder.HeaderTitle.Visibility = ViewStates.Gone;
                viewHolder.HeaderDescription.Visibility = ViewStates.Gone;
            }
        }

        private void BindItem(MySearchesItemViewHolder viewHolder, int position)
        {
            var cellViewModel = GetItemByPosition(position);

            // Unviewed searches show the new-item indicator and a bold route title. The normal
            // style is set explicitly for viewed ones so that reused holders are reset.
            viewHolder.NewItemIndicator.Visibility = UIExtentions.GetVisibilityOrGone(!cellViewModel.IsViewed());
            viewHolder.RouteTitle.SetTypeface(Android.Graphics.Typeface.Default, cellViewModel.IsViewed() ? Android.Graphics.TypefaceStyle.Normal : Android.Graphics.TypefaceStyle.Bold);
            viewHolder.RouteTitle.Text = cellViewModel.Legs;
            viewHolder.DatesTitle.Text = cellViewModel.TripDates;
            viewHolder.CabinTitle.Text = cellViewModel.CabinTypeTitle;
            viewHolder.FoundDateTitle.Text = cellViewModel.FoundDateFormattedText;
            viewHolder.TotalPriceTitle.Text = cellViewModel.PriceFormattedText;
            viewHolder.TotalPriceTitle.SetTextColor(Android.Graphics.Color.ParseColor(cellViewModel.PriceColorHex));
            viewHolder.PriceDifferenceTitle.Text = cellViewModel.TrendFormattedText;
            viewHolder.AlertButton.SetImageResource(cellViewModel.IsTrackable ? Resource.Drawable.ic_track_active_icon : Resource.Drawable.ic_track_inactive_icon);

            // Both branches set visibility, so a reused holder never keeps another item's trend
            // arrow.
            if (cellViewModel.IsAnyTrend)
            {
                viewHolder.TrendIcon.SetImageResource(cellViewModel.IsUpTrend ? Resource.Drawable.ic_trend_up : Resource.Drawable.ic_trend_down);
                viewHolder.PriceDifferenceTitle.SetTextColor(Android.Graphics.Color.ParseColor(cellViewModel.TrendColorHex));
                viewHolder.TrendIcon.Visibility = ViewStates.Visible;
                viewHolder.PriceDifferenceTitle.Visibility = ViewStates.Visible;
            }
            else
            {
                viewHolder.TrendIcon.Visibility = ViewStates.Gone;
                viewHolder.PriceDifferenceTitle.Visibility = ViewStates.Gone;
            }
        }

        #endregion
    }
}
