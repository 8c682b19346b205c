/*
 * Launches PhotoLibraryPickerActivity to pick an image attachment, using the same handler-and-task
 * handshake as the file picker. Allowed extensions do not filter the gallery; they only decide
 * whether this source is offered at all.
 */
using System;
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
    public class AttachmentPhotoLibraryPicker : BaseAndroidFilePicker
    {
        public override AttachmentSource Source { get => AttachmentSource.PhotoLibrary; }

        public AttachmentPhotoLibraryPicker()
        {
            this.CanGetAttachment = true;
        }

        /// <summary>
        /// Enables the picker when no list is given or when any extension maps to an image/ MIME
        /// type: ["pdf", "JPG"] enables it through jpg, while ["pdf", "docx"] disables it, and
        /// GetAttachment then returns an empty result without opening the activity.
        /// </summary>
        public override void SetAllowedFileExtension(string[] extensions)
        {
            if(extensions == null || extensions.Length == 0)
            {
                this.CanGetAttachment = true;
                return;
            }

            foreach(string extension in extensions)
            {
                var mime = MimeTypeMap.Singleton.GetMimeTypeFromExtension(extension.ToLowerInvariant());
                if(mime != null && mime.StartsWith("image/"))
                {
                    this.CanGetAttachment = true;
                    return;
                }
            }
            this.CanGetAttachment = false;
        }

        public override Task<IAttachmentPickerResult> StartPicker()
        {
            Context context = Application.Context;
            PhotoLibraryPickerActivity.PhotoLibraryPickerHandler = this;
            this.CompletionSource = new TaskCompletionSource<IAttachmentPickerResult>();
            Intent intent = new Intent(context, typeof(PhotoLibraryPickerActivity));
            intent.SetFlags(ActivityFlags.NewTask);
            context.StartActivity(intent);
            return this.CompletionSource.Task;
        }
    }
}
