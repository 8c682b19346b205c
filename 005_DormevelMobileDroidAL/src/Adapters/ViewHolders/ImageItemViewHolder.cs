/*
 * Holds the views of one survey photo row and fills them from a photo view model. The constructor
 * finds the views once and wires card clicks and long clicks to callbacks that receive the
 * holder's layout position. When the review is editable, it also sets the swipe-delete prompt.
 * BindPhotoViewModel decodes the bitmap at most once per item and caches it on the item. It then
 * sets the comment, category, approval label and checkbox state.
 */
using System;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.CardView.Widget;
using AndroidX.RecyclerView.Widget;
using GlobalConstants = Dormevel.Mobile.Core.GlobalConstants;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Droid.AL.Utils;
using Dormevel.Mobile.Droid.AL.ViewModels.Entities;

namespace Dormevel.Mobile.Droid.AL.Adapters.ViewHolders
{
    public class ImageItemViewHolder : RecyclerView.ViewHolder
    {
        private CardView _boxRoot;
        private readonly ImageView _photoPreview;
        private TextView _txtApprovedStatus;
        private TextView _txtComment;
        private TextView _txtCategory;
        private TextView _txtQuestion;
        private CheckBox _checkBoxSelect;
        private Button _button;
        private bool _isReviewEditable;
        /// <summary>
        /// Keeps the bitmap last shown by this holder.
        /// </summary>
        private Bitmap _bitmap;

        public ImageItemViewHolder(View itemView, Action<int> itemClick, Action<int> itemLongClick, bool isReviewEditable) : base(itemView)
        {
            _isReviewEditable = isReviewEditable;

            _boxRoot = itemView.FindViewById<CardView>(Resource.Id.box_root);
            _photoPreview = itemView.FindViewById<ImageView>(Resource.Id.img_picture_preview);
            _txtApprovedStatus = itemView.FindViewById<TextView>(Resource.Id.txt_approved_indicator);
            _txtComment = itemView.FindViewById<TextView>(Resource.Id.txt_comment);
            _txtCategory = itemView.FindViewById<TextView>(Resource.Id.txt_category);
            _button = itemView.FindViewById<Button>(Resource.Id.btn_action);
            _txtQuestion = itemView.FindViewById<TextView>(Resource.Id.txt_question);
            _checkBoxSelect = itemView.FindViewById<CheckBox>(Resource.Id.cb_checkbox);
            // The checkbox does not take taps, so they reach the card, and its state only mirrors
            // Selected.
            _checkBoxSelect.Clickable = false;

            // LayoutPosition is read when the click happens, so a recycled holder reports its
            // current position.
            _boxRoot.Click += (sender, args) => itemClick(LayoutPosition);
            _boxRoot.LongClick += (sender, args) => itemLongClick(LayoutPosition);

            // When the review is not editable, the question keeps the text from the layout.
            if (_isReviewEditable)
            {
                _txtQuestion.Text = AppStrings.AirlineReview_SwipeDeletePhotoQuestion;
            }
        }

        public void BindPhotoViewModel(SurveyPhotoViewModelDroid currentItem, bool showCheckbox)
        {
            // The ??= operator decodes only when the item has no bitmap yet and stores the result
            // on the item. Rebinding the same item after scrolling then reuses that bitmap.
            _bitmap = currentItem.Bitmap ??= currentItem.Photo.FromByteArray(4);
            _photoPreview.SetImageBitmap(_bitmap);
            _photoPreview.Rotation = currentItem.PhotoRotateAngle;

            // The color is set on every bind, so a recycled holder never keeps an earlier color.
            _txtComment.SetTextColor(Color.ParseColor(GlobalConstants.Color.GrayText));
            _txtComment.Text = (string.IsNullOrEmpty(currentItem.Comment))
                ? AppStrings.AirlineReviewPhotosList_PhotoItem_NoCommentTitle
                : currentItem.Comment;

            _txtApprovedStatus.Text = currentItem.ApprovedTitle;
            // An empty approval title hides the indicator completely.
            _txtApprovedStatus.Visibility = string.IsNullOrEmpty(_txtApprovedStatus.Text) ? ViewStates.Gone : ViewStates.Visible;
            _txtCategory.Text = (string.IsNullOrEmpty(currentItem.CategoryName))
                ? AppStrings.AirlineReviewPhotosList_PhotoItem_NoCategoryTitle
                : currentItem.CategoryName;

            _checkBoxSelect.Visibility = showCheckbox ? ViewStates.Visible : ViewStates.Gone;
            _checkBoxSelect.Checked = currentItem.Selected;

            // Non-editable holders leave the button in its layout state.
            if (_isReviewEditable)
            {
                _button.Enabled = true;
            }
        }
    }
}
