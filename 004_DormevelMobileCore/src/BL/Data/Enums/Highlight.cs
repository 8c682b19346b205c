namespace Dormevel.Mobile.Core.BL.Data.Enums
{
	/// <summary>
	/// List of flight features. 
    /// DO NOT CHANGE ORDER OF THE ITEMS.
	/// </summary>
	public enum Highlight
    {
        /// <summary>
        /// Values are implicit by position, so inserting a member renumbers every item after it.
        /// </summary>
        Undefined,

		PoorLegroom,

        ExtraLegroom,

        HighComfort,

        PriorityBoarding,

        PriorityCheckIn,

        PriorityLane,

        LoungeAccess,

        OverNinetyPercentOnTime,

        TastyMeals,

        GreatEntertainment
    }
}
