/*
 * Groups the rules for one fare basis with their auxiliary carrier and route data.
 */
namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Offer
{
    public class FareRulesDispNativeApiModel
    {
        public string FareBasis { get; set; }
        public FareRuleDispNativeApiModel[] Rules { get; set; }
        public FareRulesAuxDataNativeApiModel AuxiliaryData { get; set; }
    }
}
