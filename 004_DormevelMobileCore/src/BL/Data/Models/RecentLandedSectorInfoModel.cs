/*
 * Adds a UTC arrival date to an order's short identifying info.
 */
using System;
using Newtonsoft.Json;

namespace Dormevel.Mobile.Core.BL.Data.Models
{
    public class RecentLandedSectorInfoModel : OrderShortInfoModel
    {
        public DateTime ArrivalDateUtc;
    }
}
