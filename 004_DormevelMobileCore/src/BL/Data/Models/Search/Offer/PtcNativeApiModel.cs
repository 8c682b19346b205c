using System;
using Dormevel.Mobile.Core.BL.Data.Enums;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Offer
{
    /// <summary>
    /// Passenger type code.
    /// 
    /// </summary>
    public class PtcNativeApiModel
    {
        /// <summary>
        /// Passenger type
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// Refines Type, for example telling an infant without a seat from a child; see
        /// GetPassengerType.
        /// </summary>
        public PassengerStatuses Status { get; set; }

        public PassengerTypes Type { get; set; }
    }

}
