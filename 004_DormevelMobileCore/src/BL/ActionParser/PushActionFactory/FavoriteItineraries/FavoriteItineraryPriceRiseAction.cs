/*
 * Price-rise variant of the favourite-itinerary alert that supplies only the dialog texts. The
 * body is built from the payload's route and dates values, and the title from
 * GetFormattedPriceChange given the price-rise header and its no-price alternative. The lookup and
 * navigation flow comes entirely from the base class.
 */
using Dormevel.Mobile.Core.BL.ActionParser.ContentModels;
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.BL.ActionParser.PushActionFactory.FavoriteItineraries
{
    public sealed class FavoriteItineraryPriceRiseAction : BaseFavoriteItnyPriceChangeAction
    {
        protected override string Caller => nameof(FavoriteItineraryPriceRiseAction);

        public FavoriteItineraryPriceRiseAction(PushContentModel pushPayloadModel) : base(pushPayloadModel)
        {
        }

        protected override string GetNotificationBodyText()
        {
            return _pushPayloadModel.ParseAndFormat(AppStrings.FavoriteItinerary_Push_PriceRise_DescriptionText, RouteKey, DatesKey);
        }

        protected override string GetNotificationTitleText()
        {
            return _pushPayloadModel.GetFormattedPriceChange(AppStrings.FavoriteItinerary_Push_PriceRise_HeaderText,
                                                             AppStrings.FavoriteItinerary_Push_PriceRise_HeaderTextNoPrice);
        }
    }
}
