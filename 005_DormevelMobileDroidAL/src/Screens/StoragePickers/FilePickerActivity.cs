/*
 * Opens the system document picker for a single file of any type. The choice can be narrowed to
 * the MIME types passed in an Intent extra. The result goes to the static FilePickerHandler, which
 * the caller sets before launching this activity.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Dormevel.Mobile.Droid.AL.Device;

namespace Dormevel.Mobile.Droid.AL.Screens.StoragePickers
{
    /// <summary>
    /// Orientation and screen-size changes are handled without recreating the activity, so a
    /// rotation does not restart the picker flow.
    /// </summary>
    [Android.Runtime.Preserve(AllMembers = true)]
    [Activity(ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, Theme = "@style/DormevelTheme")]
    public class FilePickerActivity : BaseSingleItemStoragePicker
    {
        protected override int ActivityRequestCode => AppConstants.RequestCodes.FilePicker;
        protected override IFilePickerHandler ResultHandler { get => FilePickerHandler; set => FilePickerHandler = value; }
        /// <summary>
        /// Static so the caller can set it before the activity exists; the base class clears it
        /// after each result.
        /// </summary>
        public static IFilePickerHandler FilePickerHandler {get; set;}

        public FilePickerActivity() {}
        
        protected override void StartPicker()
        {
            Intent filePickerIntent
                = new Intent(Intent.ActionOpenDocument);
            filePickerIntent.SetType("*/*");
            string[] mimeType = Intent.GetStringArrayExtra(AppConstants.ExtrasId.MimeType);
            if (mimeType != null && mimeType.Length > 0)
            {
                filePickerIntent.PutExtra(Intent.ExtraMimeTypes, mimeType);
            }
            filePickerIntent.AddFlags(ActivityFlags.GrantPersistableUriPermission);
            try
            {
                // The chooser is started with ActivityRequestCode so that the base
                // OnActivityResult recognises the result.
                StartActivityForResult(
                    Intent.CreateChooser(filePickerIntent, "Select file"),
                    ActivityRequestCode
                );
            }
            catch (Exception)
            {
            }
        }
    }
}
