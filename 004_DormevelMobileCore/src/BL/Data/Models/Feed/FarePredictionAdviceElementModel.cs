/*
 * Carries the text and type of one price prediction advice for a fare feed item.
 */
namespace Dormevel.Mobile.Core.BL.Data.Models.Feed
{
    using global::Core.BL.Data.Models.PricePredict.DTO;

    public class FarePredictionAdviceElementModel
    {
        public string AdviceText { get; set; }

        public PricePredictFareAdviceType AdviceType { get; set; }
    }
}
