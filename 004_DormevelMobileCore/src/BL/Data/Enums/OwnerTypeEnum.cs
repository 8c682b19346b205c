namespace Dormevel.Mobile.Core.BL.Data.Enums
{
    /// <summary>
    /// This enum is also stored into database as integer. DO NOT CHANGE VALUES OF THIS ENUM!!!
    /// </summary>
    public enum OwnerTypeEnum
    {
        /// <summary>
        /// Stored as an integer, so Personal must stay 0 and Foreign 1.
        /// </summary>
        Undefined = -1,
        Personal,
        Foreign
    }
}
