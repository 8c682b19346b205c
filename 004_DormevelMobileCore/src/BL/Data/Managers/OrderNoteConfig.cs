/*
 * Holds the limits for order notes: the text length range, the allowed file extensions, the file
 * count and the total attachment size. A factory builds the built-in defaults.
 */
namespace Dormevel.Mobile.Core.BL.Data.Managers
{
    public sealed class OrderNoteConfig
    {
        public int MinTextLength;
        public int MaxTextLength;
        public string[] AllowedFileExtensions;
        public int MaxFilesCount;
        public long MaxSizeOfAttacmentsBytes;

        /// <summary>
        /// Builds a new instance and a new extensions array on each call, so a caller can change
        /// the result without affecting later defaults. Extensions are upper-case and have no
        /// leading dot.
        /// </summary>
        internal static OrderNoteConfig GetDefaultConfig()
        {
            return new OrderNoteConfig
            {
                MinTextLength = 1,
                MaxTextLength = 32767,
                AllowedFileExtensions = new[]
                {
                    "JPG", "PNG", "JPEG", "DOC", "DOCX", "PDF", "BMP", "GIF", "FAX", "MSG",
                    "EML", "XLS", "XLSX", "WAV", "MPG", "MPEG", "AVI", "MOV", "MP4"
                },
                MaxFilesCount = 6,
                MaxSizeOfAttacmentsBytes = 31457280L
            };
        }
    }
}
