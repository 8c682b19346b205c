/*
 * Opens an image file path in ImageViewerActivity, starting it from the app's current activity and
 * passing the path as an intent extra.
 */
using Android.Content;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.OrderNotes.Contracts;
using Dormevel.Mobile.Droid.AL.Screens;

namespace Dormevel.Mobile.Droid.AL.Utils
{
    /// <summary>
    /// Opens an image in the image viewer screen.
    /// </summary>
    public sealed class ImageViewer : IImageViewer
    {
        public void OpenImage(string imagePath)
        {
            var context = ((App)Android.App.Application.Context).CurrentActivity;
            // If there is no current activity, the call does nothing.
            if (context != null)
            {
                var intent = new Intent(context, typeof(ImageViewerActivity));
                intent.PutExtra(AppConstants.ExtrasId.ImagePath, imagePath);
                context.StartActivity(intent);
            }
        }
    }
}
