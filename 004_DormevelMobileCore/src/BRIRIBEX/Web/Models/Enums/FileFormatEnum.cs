namespace BRIRIBEX.Web.Models.Enums
{
    public enum FileFormatEnum
    {
        /// <summary>
        /// Zero means the format is not known.
        /// </summary>
        UNKNOWN=0,

        /// <summary> Standard JPEG  </summary>
        JPG = 1,
        
        /// <summary> Silverlight Compliant JPEG </summary>
        JPEG = 2,

        /// <summary>
        /// Value 3 is unused; PNG is 4.
        /// </summary>
        PNG = 4
    }
}
