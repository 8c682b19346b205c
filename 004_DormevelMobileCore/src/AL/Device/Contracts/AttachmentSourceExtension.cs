/*
 * Gives the localized menu title for an attachment source, used by the picker's option list.
 */
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.AL.Device.Contracts
{
    public static class AttachmentSourceExtension
    {
        public static string GetSourceName(this AttachmentSource source)
        {

            switch (source)
            {
                case AttachmentSource.FileManager:
                    return AppStrings.AttachmentSource_FileManager;
                case AttachmentSource.PhotoLibrary:
                    return AppStrings.AttachmentSource_PhotoLibrary;
                // None and any other unlisted source get an empty title.
                default:
                    return string.Empty;
            }
        }
    }
}
