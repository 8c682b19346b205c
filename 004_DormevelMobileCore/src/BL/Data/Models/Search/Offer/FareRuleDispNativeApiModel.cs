/*
 * One fare rule's type together with its text lines.
 */
namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Offer
{
    public class FareRuleDispNativeApiModel
    {
        public Types RuleType { get; set; }
        public string[] Text { get; set; }
    }
}
