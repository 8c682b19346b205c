/*
 * Lists survey photos in a RecyclerView. Each photo is wrapped in a SurveyPhotoViewModelDroid that
 * carries a Selected flag and a category name, which is filled from the category list at bind
 * time. In editable mode, rows swipe to reveal a delete button and a long press enters select
 * mode; in read mode neither is wired. Taps, selection changes and delete requests are reported
 * through three events. AddPhoto, UpdatePhoto and RemovePhoto change the list by matching LocalId
 * and notify only the affected rows. Select mode and the editable flag together decide what a
 * click or long press does.
 */
#nullable enable
using Android.Views;
using Android.Widget;
using AndroidSwipeLayout;
using AndroidSwipeLayout.Adapters;
using AndroidX.RecyclerView.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.AirlineReview;
using static Dormevel.Mobile.Core.GlobalConstants;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Droid.AL.Adapters.ViewHolders;
using Dormevel.Mobile.Droid.AL.ViewModels.Entities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dormevel.Mobile.Droid.AL.Adapters
{
    internal class ImagesListAdapter : RecyclerSwipeAdapter
    {
        #region events

        /// <summary>
        /// Carries the tapped photo's LocalId, not its position.
        /// </summary>
        public event EventHandler<int>? ItemClick;
        /// <summary>
        /// Carries the position of the row whose selection flipped.
        /// </summary>
        public event EventHandler<int>? ItemCheckedChanged;
        /// <summary>
        /// Carries the LocalId of the photo whose delete button was pressed; the row is not removed
        /// here.
        /// </summary>
        public event EventHandler<int>? DeleteItem;

        #endregion events

        private List<SurveyPhotoViewModelDroid> _items;

        private List<QuestionCategoryViewModel> _categories;

        private bool _isReviewEditable;

        private bool _selectMode;


        public override int ItemCount => _items.Count;

        #region public methods and properties

        public List<SurveyPhotoViewModel> Items
        {
            // Wraps every incoming photo in a new instance and sends no change notification, so
            // rows are not redrawn by this setter.
            set => _items = value.Select(p => new SurveyPhotoViewModelDroid(p)).ToList();
        }

        public void AddPhoto(SurveyPhotoViewModel photo)
        {
            // Reuses the instance when it is already the Android wrapper, which keeps its Selected
            // state.
            if (!(photo is SurveyPhotoViewModelDroid model))
                model = new SurveyPhotoViewModelDroid(photo);
            _items.Add(model);
            this.NotifyItemInserted(_items.Count - 1);
        }

        public void UpdatePhoto(SurveyPhotoViewModel photo)
        {
            if (!(photo is SurveyPhotoViewModelDroid model))
                model = new SurveyPhotoViewModelDroid(photo);
            // Matches by LocalId; an unknown photo is ignored.
            var index = _items.FindIndex(x => x.LocalId == model.LocalId);
            if (index >= 0)
            {
                _items[index] = model;
                NotifyItemChanged(index);
            }
        }

        public void RemovePhoto(int photoId)
        {
            var index = _items.FindIndex(x => x.LocalId == photoId);
            if (index == -1) return;
            _items.RemoveAt(index);
            NotifyItemRemoved(index);
            // Rebinds the rows from the removed index onward, so the positions they were bound
            // with, including those given to MItemManager.Bind, move down by one.
            NotifyItemRangeChanged(index, this.ItemCount);
        }

        public bool SelectMode
        {
            set
            {
                _selectMode = value;
                // Entering select mode clears all earlier selections. Leaving it keeps the flags,
                // but GetSelected then returns nothing.
                if (!value) return;
                foreach (var item in _items)
                {
                    item.Selected = false;
                }
            }
            get => _selectMode;
        }


        public SurveyPhotoViewModelDroid[] GetSelected()
        {
            // Outside select mode the result is empty, even if items still carry Selected = true.
            return _selectMode ? _items.Where(p => p.Selected).ToArray() : Array.Empty<SurveyPhotoViewModelDroid>();
        }

        public void SetSelected(Int32[]? ids)
        {
            if (ids == null) return;
            // Only marks the matching items: it neither enters select mode nor redraws rows, and
            // unknown ids are skipped.
            foreach (var item in _items.Where(p => ids.Contains(p.LocalId)))
            {
                item.Selected = true;
            }
        }

        #endregion public methods and properties

        public ImagesListAdapter(List<SurveyPhotoViewModel> items, List<QuestionCategoryViewModel> categories, bool isReviewEditable)
        {
            // Goes through the setter so that the photos are wrapped.
            Items = items;
            _categories = categories;
            _isReviewEditable = isReviewEditable;
            
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var viewHolder = holder as ImageItemViewHolder;
            var currentItem = _items[position];
            if (_categories?.Any() == true)
            {
                // Matches ExternalId to CategoryId. With no match the name becomes null,
                // overwriting any earlier value.
                currentItem.CategoryName = _categories.FirstOrDefault(x => x.ExternalId.Equals(currentItem.CategoryId))?.CategoryName;
            }
            viewHolder?.BindPhotoViewModel(currentItem, _selectMode);
            if (_isReviewEditable)
            {
                // Swipe state is tracked only for editable rows, the only rows inflated with a
                // swipe layout.
                MItemManager.Bind(holder.ItemView, position);
            }
        }

        private void OnClick(int position)
        {
            // A holder that is no longer bound to a row reports NoPosition.
            if (position == RecyclerView.NoPosition) return;
            var item = _items[position];
            if (_selectMode)
            {
                item.Selected = !item.Selected;
                ItemCheckedChanged?.Invoke(this, position);
                NotifyItemChanged(position);
            }
            else
            {
                ItemClick?.Invoke(this, item.LocalId);
            }
        }

        private void OnLongClick(int position)
        {
            // A long press does nothing in read mode or when select mode is already on.
            if (position == RecyclerView.NoPosition || !_isReviewEditable)
            {
                return; ;
            }
            if (_selectMode) {
                return; 
            }
            
            SelectMode = true;
            var item = _items[position];
            item.Selected = true;
            ItemCheckedChanged?.Invoke(this, position);
            // Every row is rebound with select mode on, not just the pressed row.
            NotifyDataSetChanged();
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // The layout depends on editability; only the editable layout holds the swipe layout
            // and the delete button looked up below.
            var itemView = global::Android.Views.LayoutInflater.From(parent.Context).Inflate(_isReviewEditable ? Resource.Layout.image_list_item : Resource.Layout.image_list_item_read_mode, parent, false);
            var holder = new ImageItemViewHolder(itemView, OnClick, OnLongClick, _isReviewEditable);
            if (_isReviewEditable)
            {
                var swipeLayout = itemView.FindViewById<SwipeLayout>(Resource.Id.swipeLayout);
                // The same bottom view is registered for both left and right drags, so a swipe in
                // either direction reveals the delete button.
                swipeLayout.SetShowMode(SwipeLayout.ShowMode.LayDown);
                //add drag view item
                swipeLayout.AddDrag(SwipeLayout.DragEdge.Left, holder.ItemView.FindViewById(Resource.Id.ll_bottom_active));
                swipeLayout.AddDrag(SwipeLayout.DragEdge.Right, holder.ItemView.FindViewById(Resource.Id.ll_bottom_active));


                var deleteButton = itemView.FindViewById<Button>(Resource.Id.buttonDeletePhoto);
                deleteButton.Text = AppStrings.AirlineReview_SwipeDeletePhotoConfirmation;
                deleteButton.Click += (sender, e) =>
                {
                    // Reads the position at tap time, because the row may have moved since the
                    // holder was created.
                    var listIndex = holder.BindingAdapterPosition;
                    if (listIndex == RecyclerView.NoPosition)
                    {
                        return;
                    }
                    // Disabled so that further taps on this button raise no more DeleteItem
                    // events.
                    deleteButton.Enabled = false;
                    DeleteItem?.Invoke(this, _items[listIndex].LocalId);
                    // Forgets this row's open state and closes any open row.
                    MItemManager.RemoveShownLayouts(swipeLayout);
                    MItemManager.CloseAllItems();
                };
            }
            return holder;
        }

        public override int GetSwipeLayoutResourceId(int p0)
        {
            // Tells the swipe item manager which view in each row is the SwipeLayout.
            return Resource.Id.swipeLayout;
        }
    }
}
