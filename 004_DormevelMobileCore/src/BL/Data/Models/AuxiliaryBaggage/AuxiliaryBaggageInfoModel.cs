/*
 * Holds free and paid baggage lists and reports whether either one has any entry; a null list
 * counts as empty, so two null lists give false.
 */
using Dormevel.Mobile.Core.BL.Data.Models.AuxiliaryBaggage.Enums;
using System.Collections.Generic;
using System.Linq;

namespace Dormevel.Mobile.Core.BL.Data.Models.AuxiliaryBaggage
{
    public class AuxiliaryBaggageInfoModel
    {
        public List<BaggageInfoViewModelExtended> FreeBaggage { get; set; }
        public List<BaggageInfoViewModelExtended> PaidBaggage { get; set; }
        public bool IsAuxiliaryBaggageInfoAvailable()
        {
            return (FreeBaggage != null && FreeBaggage.Any()) || (PaidBaggage != null && PaidBaggage.Any());
        }
    }
}
