/*
 * Attachment method for the file manager built on the cross-platform file picker plugin.
 * Subclasses map extensions to platform type strings, which are passed to the picker as its
 * allowed types. GetAttachment turns the picked file into a result with its name, stream and an
 * extension without the dot.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.Device.Contracts;
using Plugin.FilePicker;

namespace Dormevel.Mobile.Core.AL.Device
{
    public abstract class BaseAttachmentFilePicker : IAttachmentPickerMethod, IAttachmentFilter
    {
        protected string[] CrossPickerFileTypes { get; set; }

        public AttachmentSource Source => AttachmentSource.FileManager;

        public bool CanGetAttachment => true;

        public async Task<IAttachmentPickerResult> GetAttachment()
        {
            // ConfigureAwait(false) lets the rest of the method continue off the caller's
            // synchronization context.
            var pickResult = await CrossFilePicker.Current.PickFile(CrossPickerFileTypes).ConfigureAwait(false);

            var extension = Path.GetExtension(pickResult?.FileName) ?? string.Empty;

            // Path.GetExtension keeps the dot: "scan.pdf" gives ".pdf", which becomes "pdf". A
            // null name gives null, which becomes empty above.
            if (extension.FirstOrDefault() == '.')
            {
                extension = new string(extension.Skip(1).Take(extension.Length - 1).ToArray());
            }

            var stream = pickResult?.GetStream();

            // When nothing is picked, the stream is null so Success is false, and a name is built
            // from the extension and the local time.
            return new AttachmentPickerResult
            {
                FileName = pickResult?.FileName ?? $"{extension}{DateTime.Now.ToString(GlobalConstants.Application.FileNameDateFormat)}.{extension}",
                Stream = stream,
                Success = stream != null,
                Extension = extension
            };
        }

        public void SetAllowedFileExtension(string[] extensions)
        {
            // A null or empty list clears the type filter and skips mapping.
            if (extensions == null || extensions.Length == 0)
            {
                CrossPickerFileTypes = null;
                return;
            }
            // Extensions the subclass maps to null are dropped, and extensions that share a
            // platform type appear only once.
            CrossPickerFileTypes = extensions
                                    .Select(x => MapToPlatformDataType(x))
                                    .Where(x => x != null)
                                    .Distinct()
                                    .ToArray();
        }

        protected abstract string MapToPlatformDataType(string extension);
    }
}
