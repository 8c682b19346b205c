/*
 * Base activity for picking one item from device storage and handing it to an IFilePickerHandler.
 * On a fresh create it checks read-storage permission. If the permission is granted it starts the
 * picker; otherwise it requests the permission, which needs API 23 or higher. The permission
 * result either starts the picker or finishes with no result. OnActivityResult copies the chosen
 * content into memory, and FinishWith passes the uri and stream to the handler, clears the handler
 * and finishes. Subclasses supply the request code, where the handler is stored and the picker
 * Intent itself.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Dormevel.Mobile.Droid.AL.Device;

using AndroidX.AppCompat.App;

namespace Dormevel.Mobile.Droid.AL.Screens.StoragePickers
{
    public abstract class BaseSingleItemStoragePicker : AppCompatActivity
    {
        protected abstract IFilePickerHandler ResultHandler {get; set;}
        protected abstract int ActivityRequestCode {get;}

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
            // Only the storage permission request started in OnCreate is handled here; any other
            // request code is ignored.
            if (requestCode == AppConstants.RequestCodes.SystemDocumentPicker)
            {
                // If request is cancelled, the result arrays are empty.
                if (grantResults.Length > 0 && grantResults[0] == Permission.Granted)
                {
                    StartPicker();
                }
                else
                {
                    FinishWith(null, null);
                }
            }
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            if (savedInstanceState != null) {
                // The Activity is recreated. Return to prevent double invocation of the picker.
                return;
            }

            Context context = Android.App.Application.Context;
            // The permission is checked through the application context against this app's own
            // package name.
            if (context.PackageManager.CheckPermission("android.permission.READ_EXTERNAL_STORAGE", context.PackageName) == Permission.Granted) {
                StartPicker();
            } else {
                if ((int)Build.VERSION.SdkInt >= 23) {
                    RequestPermissions(new string[] { Android.Manifest.Permission.ReadExternalStorage }, AppConstants.RequestCodes.SystemDocumentPicker);
                } else {
                    // Below API 23 permissions cannot be requested at runtime, so a missing
                    // permission makes creation fail.
                    throw new InvalidOperationException("Android permission READ_EXTERNAL_STORAGE is missing and API level lower than 23, so it can't be requested");
                }
            }
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum]Android.App.Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            System.IO.Stream stream = null; 
            Android.Net.Uri uri = null;
            // If the request code differs or no handler is set, both values stay null, but
            // FinishWith is still called so the activity always closes.
            if (requestCode == ActivityRequestCode && ResultHandler != null)
            {
                if (resultCode == Result.Ok && data != null)
                {
                    uri = data.Data;
                    System.IO.Stream fileStream = ContentResolver.OpenInputStream(uri);
                    // The whole picked content is copied into memory, and CopyTo leaves the
                    // MemoryStream positioned at its end.
                    stream = new System.IO.MemoryStream();
                    fileStream.CopyTo(stream);
                }
            }

            FinishWith(uri, stream);
        }


        private void FinishWith(Android.Net.Uri uri, System.IO.Stream stream)
        {
            // The handler is also called on cancel or a denied permission, with a null uri and
            // stream.
            ResultHandler?.OnFilePicked(this, uri, stream);

            // Clearing the handler means it is notified at most once. Because subclasses keep it
            // in a static property, this also resets it for the next launch.
            ResultHandler = null;
            Finish();
        }

        protected abstract void StartPicker();
    }
}
