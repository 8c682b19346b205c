/*
 * Declares a data-contract flags enum of cabin classes whose values are powers of two, so they
 * combine bitwise, e.g. Economy | Business = 3.
 */
using System;
using System.Runtime.Serialization;

namespace BRIRIBEX.WCF.DTO
{
    [DataContract]
    public class AirJourneyRequest
    {
        [DataContract]
        [Flags]
        public enum CabinRequestTypes
        {
            /// <summary>
            /// UNKNOWN is zero, which is also the value left when no cabin flag is set.
            /// </summary>
            [EnumMember(Value = "0")]
            UNKNOWN = 0,
            [EnumMember(Value = "1")]
            Economy = 1,
            [EnumMember(Value = "2")]
            Business = 2,
            [EnumMember(Value = "4")]
            First = 4,
            [EnumMember(Value = "8")]
            PremiumEconomy = 8
        }
    }
}
