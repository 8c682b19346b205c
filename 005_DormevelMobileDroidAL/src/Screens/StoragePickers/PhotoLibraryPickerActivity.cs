/*
 * Opens the system document picker for a single image or video, starting from the external images
 * collection of MediaStore. The result goes to the static PhotoLibraryPickerHandler through the
 * shared base-class flow.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Provider;
using Dormevel.Mobile.Droid.AL.Device;

namespace Dormevel.Mobile.Droid.AL.Screens.StoragePickers
{
    [Android.Runtime.Preserve(AllMembers = true)]
    [Activity(ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, Theme = "@style/DormevelTheme")]
    public class PhotoLibraryPickerActivity : BaseSingleItemStoragePicker
    {
        protected override int ActivityRequestCode => AppConstants.RequestCodes.GalleryNative;
        protected override IFilePickerHandler ResultHandler { get => PhotoLibraryPickerHandler; set => PhotoLibraryPickerHandler = value; }
        /// <summary>
        /// Static so the caller can set it before launching; the base class resets it to null after
        /// delivering a result.
        /// </summary>
        public static IFilePickerHandler PhotoLibraryPickerHandler { get; set; }

        public PhotoLibraryPickerActivity()
        {
        }

        protected override void StartPicker()
        {
            Intent selectPictureIntent
                = new Intent(Intent.ActionOpenDocument, MediaStore.Images.Media.ExternalContentUri);
            selectPictureIntent.SetType("*/*");
            selectPictureIntent.PutExtra(Intent.ExtraMimeTypes, new[] { "image/*", "video/*" });
            selectPictureIntent.AddFlags(ActivityFlags.GrantPersistableUriPermission);
            try
            {
                // Using the GalleryNative request code lets the base OnActivityResult accept this
                // result.
                StartActivityForResult(
                    Intent.CreateChooser(selectPictureIntent, "Select file"),
                    ActivityRequestCode
                );
            }
            catch (Exception)
            {
            }
        }
    }
}
