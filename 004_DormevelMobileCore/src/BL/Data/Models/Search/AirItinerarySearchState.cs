/*
 * Search states numbered from 1, so the default value 0 matches no member.
 */
using System;
namespace Dormevel.Mobile.Core.BL.Data.Models.Search
{
    public enum AirItinerarySearchState : Byte
    {
        Started = 1,
        InProgress = 2,
        Completed = 3,
        Failed = 4
    }
}
