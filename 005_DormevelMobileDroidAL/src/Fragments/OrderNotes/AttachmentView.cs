/*
 * A compound view shows one note attachment. It displays the file name and either a remove button
 * or a paperclip icon with a preview, and it loads the preview image bytes asynchronously into a
 * Bitmap. Bind stores the view model and starts a preview load. Attaching to a window loads the
 * preview again, and detaching recycles the bitmap, so a decoded preview is held only while the
 * view is attached. Taps on the view and on the remove button are forwarded, together with the
 * bound view model, through OnClicked and OnRemoveClicked.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.OrderNotes;
using Dormevel.Mobile.Droid.AL.Navigation.Contracts;
using Dormevel.Mobile.Droid.AL.Utils;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;

namespace Dormevel.Mobile.Droid.AL.Fragments.OrderNotes
{
    /// <summary>
    /// Register gives the Java-side class name under which this view can be used in XML layouts.
    /// </summary>
    [Register("Dormevel.Mobile.Droid.AL.CustomUI.AttachmentView")]
    public class AttachmentView : LinearLayout, IMenuViewProvider
    {
        private TextView Title { get; set; }
        private ImageButton RemoveButton { get; set; }
        private ImageView PapercilpIcon { get; set; }
        private ImageView PreviewImage { get; set; }

        private NoteAttachmentViewModel _viewModel;
        private Bitmap _bitmap;

        public View ViewToPoint => this;
        /// <summary>
        /// Both callbacks may be unset. They receive the bound view model, which is null if Bind
        /// was never called with a non-null model.
        /// </summary>
        public new EventHandler<NoteAttachmentViewModel> OnClicked { get; set; }
        public EventHandler<NoteAttachmentViewModel> OnRemoveClicked { get; set; }

        /// <summary>
        /// All three constructors call Init, so the view works the same whether it is created in
        /// code or inflated from XML.
        /// </summary>
        public AttachmentView(Context context) : base(context)
        {
            Init();
        }
        public AttachmentView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init();
        }
        public AttachmentView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Init();
        }

        protected override void OnDetachedFromWindow()
        {
            base.OnDetachedFromWindow();
            // Freeing the bitmap on detach, together with reloading it on attach, keeps a decoded
            // preview in memory only while the view is on screen.
            CleanUpBitmaps();
        }

        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            SetupPreview();
        }

        public void Bind(NoteAttachmentViewModel viewModel)
        {
            // A null model is ignored, and the previous binding and preview stay as they are.
            if (viewModel == null)
                return;

            _viewModel = viewModel;

            Title.Text = _viewModel.FileName;
            RemoveButton.Visibility = _viewModel.Removable.GetVisibilityOrGone();
            // A removable attachment shows the remove button and hides the paperclip and the
            // preview. A non-removable one does the reverse. SetupPreview can still change the
            // preview's visibility after this.
            PapercilpIcon.Visibility = PreviewImage.Visibility = (!_viewModel.Removable).GetVisibilityOrGone();

            SetupPreview();
        }

        private void Init()
        {
            Inflate(Context, Resource.Layout.view_attachment, this);
            Orientation = Android.Widget.Orientation.Vertical;

            Title = FindViewById<TextView>(Resource.Id.title);
            RemoveButton = FindViewById<ImageButton>(Resource.Id.removeIcon);
            PapercilpIcon = FindViewById<ImageView>(Resource.Id.icPapercilp);
            PreviewImage = FindViewById<ImageView>(Resource.Id.previewImage);

            Click += OnClick;
            RemoveButton.Click += RemoveButtonClick;
        }

        private async void SetupPreview()
        {
            if (_viewModel != null && _viewModel.PreviewVisible)
            {
                var viewModel = _viewModel;
                // The model is captured before the await so the check after it can tell whether
                // Bind ran again while the bytes were loading.
                var imageBytes = await viewModel.GetAttachmentBytes();

                // A newer binding owns the preview now.
                if (viewModel != _viewModel)
                    return;

                // Null or empty bytes hide the preview instead of decoding it.
                if (imageBytes == null || imageBytes.Length == 0)
                {
                    PreviewImage.Visibility = ViewStates.Gone;
                    return;
                }

                _bitmap = BitmapUtils.FromByteArray(imageBytes, 8);

                PreviewImage.Visibility = ViewStates.Visible;
                PreviewImage.SetImageBitmap(_bitmap);
            }
            else
                PreviewImage.Visibility = ViewStates.Gone;
        }

        private void CleanUpBitmaps()
        {
            // The guard makes cleanup run only once per bitmap. The image is cleared from
            // PreviewImage before Recycle so the view never draws a recycled bitmap.
            if (_bitmap != null && !_bitmap.IsRecycled)
            {
                PreviewImage.SetImageBitmap(null);
                _bitmap.Recycle();
                _bitmap.Dispose();
                _bitmap = null;
            }
        }

        private void OnClick(object sender, EventArgs e)
        {
            OnClicked?.Invoke(this, _viewModel);
        }

        private void RemoveButtonClick(object sender, EventArgs e)
        {
            OnRemoveClicked?.Invoke(this, _viewModel);
        }
    }
}
