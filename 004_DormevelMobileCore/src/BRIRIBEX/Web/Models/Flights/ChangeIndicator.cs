namespace BRIRIBEX.Web.Models.Flights
{
    /// <summary> Change ticket indicators </summary>
    public enum ChangeIndicator
    {
        /// <summary>
        /// Zero is the default and means no indicator.
        /// </summary>
        UNDEFINED = 0,

        /// <summary> noCHANGE=CHARGES </summary>
        NonChangeable = 1,

        /// <summary> changeWITH=CHARGES </summary>
        PaidChange = 2,

        /// <summary> changeWITHOUT=CHARGES </summary>
        FreeChange = 3
    }
}
