/*
 * Shows a single image full screen, reached through a dialog-styled activity with fade
 * transitions. The file path comes from an Intent extra, and the bytes are loaded through
 * IFileSystemManager. They are decoded into a Bitmap and displayed in a ScaleImageView, and the
 * close button finishes the activity. The decoded bitmap is recycled in OnDestroy to release its
 * pixel memory.
 */
using System;
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Widget;
using Dormevel.Mobile.Core.Utils;
using Dormevel.Mobile.Droid.AL.CustomUI;
using Dormevel.Mobile.Droid.AL.Utils;

using AndroidX.AppCompat.App;

namespace Dormevel.Mobile.Droid.AL.Screens
{
    [Activity(
        Label = "ImageViewerActivity",
        Theme = "@style/DialogActivity")]
    public class ImageViewerActivity : AppCompatActivity
    {
        private ImageButton _backIcon;
        private ScaleImageView _image;

        /// <summary>
        /// Kept in a field so that OnDestroy can recycle the same bitmap that was handed to the
        /// view.
        /// </summary>
        private Bitmap _bitmap;
        
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Replaces the default window animation with a fade for opening this viewer.
            OverridePendingTransition(Android.Resource.Animation.FadeIn, Android.Resource.Animation.FadeOut);
            SetContentView(Resource.Layout.Activity_ImageViewer);
            RegisterElements();
            InitImageView();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            CleanUpBitmaps();
        }

        protected override void OnResume()
        {
            base.OnResume();
            // The handler is attached on resume and detached on pause, so it is never added twice
            // across resume cycles and only fires while the activity is in the foreground.
            _backIcon.Click += BackIcon_Click;
        }

        protected override void OnPause()
        {
            base.OnPause();
            _backIcon.Click -= BackIcon_Click;
        }

        private void RegisterElements()
        {
            _image = FindViewById<ScaleImageView>(Resource.Id.photoImage);
            _backIcon = FindViewById<ImageButton>(Resource.Id.close);
        }

        private void InitImageView()
        {
            string imagePath = Intent.GetStringExtra(AppConstants.ExtrasId.ImagePath);
            byte[] imageData = App.IoCContainer.Resolve<IFileSystemManager>().Get(imagePath);
            // When no bytes are found, the activity closes without creating a bitmap, and
            // CleanUpBitmaps later has nothing to release.
            if (imageData == null)
            {
                Finish();
                return;
            }

            _bitmap = BitmapUtils.FromByteArray(imageData);
            _image.SetImageBitmap(_bitmap);
        }
        
        private void CleanUpBitmaps()
        {
            // This condition is true only for a bitmap that exists and is not yet recycled; a null
            // bitmap gives null, which is not equal to false.
            if (_bitmap?.IsRecycled == false)
            {
                _bitmap.Recycle();
                _bitmap.Dispose();
                _bitmap = null;
            }
        }
        private void BackIcon_Click(object sender, EventArgs e)
        {
            Finish();
        }
    }
}
