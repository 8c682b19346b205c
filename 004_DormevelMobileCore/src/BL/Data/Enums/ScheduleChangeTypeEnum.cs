namespace Dormevel.Mobile.Core.BL.Data.Enums
{
    /// <summary>
    /// DO NOT CHANGE VALUES
    /// for backward compatibility values of this enum are assumed to match ScheduleChangeTypes.
    /// </summary>
    public enum ScheduleChangeTypeEnum
    {
        /// <summary>
        /// Values mirror ScheduleChangeTypes, so they must not change.
        /// </summary>
        Undefined = -1,

        Low = 0,

        Middle = 1,

        High = 2
    }
}
