/*
 * Opens FilePickerActivity to pick any file as an attachment, optionally restricted to MIME types
 * derived from the allowed extensions. StartPicker registers this instance as the activity's
 * static handler and returns a task that the base class completes in OnFilePicked.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Net;
using Android.Webkit;
using Dormevel.Mobile.Core.AL.Device;
using Dormevel.Mobile.Core.AL.Device.Contracts;
using Dormevel.Mobile.Droid.AL.Screens.StoragePickers;
using Dormevel.Mobile.Droid.AL.Utils;

namespace Dormevel.Mobile.Droid.AL.Device
{
    public class AttachmentFilePicker : BaseAndroidFilePicker
    {
        public override AttachmentSource Source { get => AttachmentSource.FileManager; }

        /// <summary>
        /// MIME types sent to the activity as an extra; null sends no restriction.
        /// </summary>
        private string[] _allowedPickerFileTypes;

        public AttachmentFilePicker()
        {
            this.CanGetAttachment = true;
        }

        /// <summary>
        /// Extensions are lowercased before lookup, so ["PDF", "pdf"] yields one entry; unknown
        /// extensions map to null and are dropped, and if none are known the array is empty rather
        /// than null.
        /// </summary>
        public override void SetAllowedFileExtension(string[] extensions)
        {
            if(extensions == null || extensions.Length == 0)
            {
                this._allowedPickerFileTypes = null;
            } else this._allowedPickerFileTypes = extensions.Select((x) => MimeTypeMap.Singleton.GetMimeTypeFromExtension(x.ToLowerInvariant())).Where((x) => x != null).Distinct().ToArray();
        }

        public override Task<IAttachmentPickerResult> StartPicker()
        {
            Context context = Application.Context;
            FilePickerActivity.FilePickerHandler = this;
            this.CompletionSource = new TaskCompletionSource<IAttachmentPickerResult>();
            Intent intent = new Intent(context, typeof(FilePickerActivity));
            // Starting an activity from the application context, not an Activity, requires the
            // NewTask flag.
            intent.SetFlags(ActivityFlags.NewTask);
            intent.PutExtra(AppConstants.ExtrasId.MimeType, this._allowedPickerFileTypes);
            context.StartActivity(intent);
            return this.CompletionSource.Task;
        }
    }
}
