using System;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Offer
{
    /// <summary>
    /// Passenger details attached to a priced passenger.
    /// </summary>
    public class PersonNativeApiModel
    {

        /// <summary>
        /// Type and status of passenger
        /// </summary>
        public PtcNativeApiModel DefaultPtc { get; set; }

    }
}
