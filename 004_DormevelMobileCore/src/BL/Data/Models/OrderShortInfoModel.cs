/*
 * Identifies an order and its sector through public fields, which the rate-app and landed-sector
 * models extend.
 */
using Newtonsoft.Json;

namespace Dormevel.Mobile.Core.BL.Data.Models
{
    public class OrderShortInfoModel
    {
        public string Id;

        public string SectorVirtualId;
    }
}
