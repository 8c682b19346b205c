/*
 * Maps one airline id to its display name.
 */
namespace Dormevel.Mobile.Core.BL.Data.Models.Search
{
    public class AirlineNameNativeApiModel
    {
        public string AirlineId { get; set; }
        public string AirlineName { get; set; }
    }
}
