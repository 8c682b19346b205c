/*
 * A penalty of one type with its applicability. Penalties maps string keys to lists of amounts.
 */
using System.Collections.Generic;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Offer
{
    public class FareRulePenaltyInfoNativeApiModel
    {
        public PenaltyTypes PenaltyType { get; set; }
        public IDictionary<string, IList<AmountNativeApiModel>> Penalties { get; set; }
        public Applicability PenaltyApplicability { get; set; }
    }
}
