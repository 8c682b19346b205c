/*
 * A category model whose CategoryNo is fixed, carrying blackout date intervals, an international
 * override flag and two TSI locators.
 */
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;

namespace Dormevel.Mobile.Core.BL.Models.Waiver
{
    public class BlackoutDatesNativeApiModel : CategoryNativeApiModel
    {
        public override int CategoryNo => 11;

        public DateTimeDayNativeApiModel[] BlackoutIntervals { get; set; }

        public bool InternationalOverride { get; set; }

        public TSINativeApiModel TsiBetween { get; set; }
        public TSINativeApiModel TsiAnd { get; set; }
    }
}
