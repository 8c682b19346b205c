/*
 * Image formats, with JPG and JPEG kept as separate values.
 */
namespace Dormevel.Mobile.Core.BL.Data.Enums
{
    public enum ImageFormatEnum
    {
        JPG,
        JPEG,
        PNG
    }
}
