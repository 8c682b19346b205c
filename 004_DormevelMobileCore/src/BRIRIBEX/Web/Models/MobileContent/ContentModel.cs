/*
 * Holds a named file's raw bytes together with the format they are in.
 */
using BRIRIBEX.Web.Models.Enums;

namespace BRIRIBEX.Web.Models.MobileContent
{
    public class ContentModel
    {
        public string Filename { get; set; }
        public FileFormatEnum Format { get; set; }
        public byte[] Content { get; set; }
    }
}
