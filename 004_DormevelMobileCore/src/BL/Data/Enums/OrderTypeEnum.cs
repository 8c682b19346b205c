namespace Dormevel.Mobile.Core.BL.Data.Enums
{
    /// <summary>
    /// Differs from <see cref="BRIRIBEX.Web.Models.OrderModels.OrderTypeEnum"/>. It's used for Profile Tabs
    /// </summary>
    public enum OrderTypeEnum
    {
        /// <summary>
        /// Profile tabs. The implicit values run from 0 after Undefined.
        /// </summary>
        Undefined = -1,
        Upcoming,
        Shared,
        Past,
        Cancelled
    }
}
