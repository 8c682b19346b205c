/*
 * Shared core of the Android pickers: GetAttachment skips disabled pickers, otherwise awaits the
 * subclass's StartPicker, whose task completes when OnFilePicked builds the result. StartPicker
 * must create CompletionSource before OnFilePicked runs.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Database;
using Android.Net;
using Android.Provider;
using AndroidX.Core.Content;
using Top.Defaults.Drawabletoolbox;
using Dormevel.Mobile.Core.AL.Device;
using Dormevel.Mobile.Core.AL.Device.Contracts;
using Dormevel.Mobile.Droid.AL.Screens.StoragePickers;
using Dormevel.Mobile.Droid.AL.Utils;
using Java.IO;

namespace Dormevel.Mobile.Droid.AL.Device
{
    public abstract class BaseAndroidFilePicker : IAttachmentPickerMethod, IAttachmentFilter, IFilePickerHandler
    {
        public abstract AttachmentSource Source { get; }

        public bool CanGetAttachment { get; protected set; }

        /// <summary>
        /// Replaced on each StartPicker call; OnFilePicked completes whichever source is current.
        /// </summary>
        protected TaskCompletionSource<IAttachmentPickerResult> CompletionSource;

        public BaseAndroidFilePicker()
        {
            this.CanGetAttachment = true;
        }

        public async Task<IAttachmentPickerResult> GetAttachment()
        {
            // A disabled picker yields a default result instead of opening any screen.
            if(!this.CanGetAttachment) return new AttachmentPickerResult();
            IAttachmentPickerResult result = await this.StartPicker();
            return result;
        }

        public void OnFilePicked(Activity activity, Android.Net.Uri uri, Stream stream)
        {
            AttachmentPickerResult result = new AttachmentPickerResult();
            // A null stream still completes the task, with the result's fields left at their
            // defaults.
            if(stream != null)
            {
                string filename = FileUtils.GetFileName(activity, uri);
                // A name without a dot faults the task with UnsupportedFilenameException instead
                // of returning a result.
                if(!filename.Contains("."))
                {
                    this.CompletionSource.SetException(new UnsupportedFilenameException("No file extension"));
                    return;
                }
                // Takes the text after the last dot with its case kept: "report.v2.PDF" gives
                // "PDF".
                string extension = filename.Substring(filename.LastIndexOf(".") + 1);
                result.Success = stream != null;
                result.Stream = stream; 
                result.Extension = extension;
                result.FileName = filename;
            }

            this.CompletionSource.SetResult(result);
        }

        public abstract Task<IAttachmentPickerResult> StartPicker();

        public abstract void SetAllowedFileExtension(string[] extensions);
    }
}
