/*
 * Maps a price prediction advice to its UTM tag: buy now gives buy and wait gives wait.
 */
using Core.BL.Data.Models.PricePredict.DTO;
using static Dormevel.Mobile.Core.GlobalConstants.UtmTags;

namespace Dormevel.Mobile.Core.BL.Data.Models.PricePredict.DTO
{
    public static class Extenstions
    {
        public static PredictionTypeUtmTag GetPredictionTypeUtmTag(this PricePredictFareAdviceType predictType)
        {
            switch(predictType)
            {
                case PricePredictFareAdviceType.BuyNow:
                    return PredictionTypeUtmTag.buy;
                case PricePredictFareAdviceType.Wait:
                    return PredictionTypeUtmTag.wait;
                // Any other advice value falls back to none rather than throwing.
                default:
                    return PredictionTypeUtmTag.none;
            }
        }
    }
}
