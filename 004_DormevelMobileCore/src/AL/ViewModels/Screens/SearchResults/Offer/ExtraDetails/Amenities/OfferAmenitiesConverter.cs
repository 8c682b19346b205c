/*
 * Fills the three offer-specific amenity rows of an OfferAmenitiesViewModel (fare rules, carry-on
 * baggage and checked baggage) from the sector and passenger fare data, and attaches a click
 * resolver to the fare rules and checked baggage rows. MapOnViewModel is the single entry point.
 * It runs the three private mappers on fields that the caller must already have created. The
 * checked-baggage text depends on the piece count and the per-piece weight, and the weight is
 * converted to the user's unit before formatting. On click, the baggage resolver opens the
 * carrier's baggage page in a web view or falls back to the standard rules screen, while the fare
 * rules resolver only publishes an event message.
 */
using Dormevel.Mobile.Core.AL.Settings.Enums;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.Analytics;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.Details;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.EventMessages;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.AL.WebView;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;
using Dormevel.Mobile.Core.DAL.Repositories.Contracts;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils.Converters;
using Dormevel.Mobile.Core.Utils.Extentions;
using Dormevel.Mobile.Core.Utils.Formatters;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.ExtraDetails.Amenities
{
    /// <summary>
    /// Конвертация ответов поисковой выдачи на вью модели для отображения дополнительный удобств рейса.
    /// </summary>
    public static class OfferAmenitiesConverter
    {
        /// <summary>
        /// Вычислить и текст параметров багажа и и тип значка.
        /// </summary>
        /// <param name="viewModel">Вью модель удобства рейса, информация о правилах полета по тарифу</param>
        /// <param name="sectorDto">Dto сектора с дополнительными параметрами полета.</param>
        /// <param name="passengerInfo">Информация о возможностях и правилах полета по тарифу на сегменте полета.</param>
        /// <param name="flowType">Тип процесса продажи.</param>
        public static void MapOnViewModel(this OfferAmenitiesViewModel viewModel,
                                          FlightSectorNativeApiModel sectorDto,
                                          AirPassengerSectorNativeApiModel passengerInfo,
                                          bool isRepriced,
                                          FlowType flowType,
                                          GlobalConstants.AnalyticsEvents.ItineraryDetailsType screen)
        {
            // FareRules, CarryOnBaggage and Baggage must all be non-null here, because each mapper
            // writes straight into the instance; OfferAmenitiesViewModel creates them just before
            // this call.
            viewModel.FareRules.MapFareRules();
            viewModel.CarryOnBaggage.MapCarryOnBaggage();
            viewModel.Baggage.MapCheckedBaggage(sectorDto, passengerInfo, isRepriced, flowType, screen);
        }

        /// <summary>
        /// Carry-on baggage has no data source: this method only marks the row as having no info,
        /// and sets no icon, text or button.
        /// </summary>
        private static void MapCarryOnBaggage(this OfferAmenityViewModel viewModel)
        {
            viewModel.IsNoInfo = true;
        }

        /// <summary>
        /// Вычислить информацию о багаже.
        /// </summary>
        /// <param name="viewModel">Вью модель удобства рейса.</param>
        /// <param name="sectorDto">Dto сектора с дополнительными параметрами полета.</param>
        /// <param name="passengerInfo">Информация о возможностях и правилах полета по тарифу на сегменте полета.</param>
        /// <param name="isRepriced">Признак того, что производится постоцесс перебронирования и данные о багаже могут быть неактуальны.</param>        /// <param name="flowType">Тип процесса продажи.</param>
        private static void MapCheckedBaggage(this OfferAmenityViewModel viewModel,
                                              FlightSectorNativeApiModel sectorDto,
                                              AirPassengerSectorNativeApiModel passengerInfo,
                                              bool isRepriced,
                                              FlowType flowType,
                                              GlobalConstants.AnalyticsEvents.ItineraryDetailsType screen)
        {
            // The icon, title and no-info flag are set first, so they are the same whichever
            // branch below picks the state and text.
            viewModel.AmenityIcon = AmenityIcon.CheckedBaggage;
            viewModel.IsNoInfo = false;
            viewModel.DescriptionTitle = AppStrings.Offer_Amenities_CheckedBaggage;

            // When there is no baggage data, the icon is inactive. During repricing the data may
            // be stale, so the text says there is no info; otherwise it says the info is still
            // being fetched.
            if (passengerInfo?.BaggageInfo == null)
            {
                viewModel.IconState = AmenityIconState.InActive;
                viewModel.DescriptionExtra = isRepriced ? AppStrings.No_info_text : AppStrings.GettingInfo_text;
            }
            else
            {
                // A piece count of zero or less means no checked bags. The icon is inactive, and
                // the no-weight template is filled with 0 and a fixed ending instead of
                // GetPluralEnding.
                if (passengerInfo.BaggageInfo.Pcs <= 0)
                {
                    viewModel.IconState = AmenityIconState.InActive;
                    viewModel.DescriptionExtra = string.Format(AppStrings.Offer_Amenities_CheckedBaggage_NoWeight_Details, 0, "s");
                }
                else
                {
                    viewModel.IconState = AmenityIconState.Active;
                    viewModel.IsAmenityDescriptionActive = true;

                    // The weight part appears only when a positive per-piece weight is known. For
                    // example, Pcs 2 and WeightPerPcs 23 in Kg fill the template with 2, the
                    // ending GetPluralEnding gives for 2, and 23 kg converted to the user's unit
                    // and formatted.
                    if (passengerInfo.BaggageInfo.WeightPerPcs > 0)
                    {
                        viewModel.DescriptionExtra = string.Format(
                            AppStrings.Offer_Amenities_CheckedBaggage_Details,
                            passengerInfo.BaggageInfo.Pcs,
                            passengerInfo.BaggageInfo.Pcs.GetPluralEnding(),
                            passengerInfo.BaggageInfo.GetWeightPerPcs());
                    }
                    else
                    {
                        viewModel.DescriptionExtra = string.Format(
                            AppStrings.Offer_Amenities_CheckedBaggage_NoWeight_Details,
                            passengerInfo.BaggageInfo.Pcs,
                            passengerInfo.BaggageInfo.Pcs.GetPluralEnding());
                    }
                        
                }
            }

            // The rules button and its resolver are set in every branch, so the button shows even
            // when there is no baggage data. A null sectorDto passes a null carrier id to the
            // resolver.
            viewModel.ButtonTitle = AppStrings.Rules;
            viewModel.ActionResolver = new BaggageRulesActionResolver(sectorDto?.MarketingCarrierId, flowType, screen);
        }

        /// <summary>
        /// Вычислить информацию о правилах тарифа.
        /// </summary>
        /// <param name="viewModel">Вью модель удобства рейса, информация о правилах полета по тарифу</param>
        private static void MapFareRules(this OfferAmenityViewModel viewModel)
        {
            // Fare rules are always shown as active with a read button, and no sector or passenger
            // data is needed.
            viewModel.AmenityIcon = AmenityIcon.FareRule;
            viewModel.IsNoInfo = false;
            viewModel.IconState = AmenityIconState.Active;
            viewModel.IsAmenityDescriptionActive = true;
            viewModel.DescriptionTitle = AppStrings.Offer_Menu_FareRules;
            viewModel.ButtonTitle = AppStrings.Offer_Amenities_FareRules_Read;
            viewModel.ActionResolver = new FareRulesActionResolver();
        }

        /// <summary>
        /// Any unit other than Kg is treated as pounds. The value is then converted to the user's
        /// measurement setting and formatted as text.
        /// </summary>
        private static string GetWeightPerPcs(this BaggageInfoNativeApiModel baggageInfo)
        {
            var weightUnits = baggageInfo.WeightUnit == WeightUnitNativeApiModel.Kg ? Weight.kg : Weight.lb;
            var weight = new BL.Data.Models.Multiculture.WeightModel() { AmountValue = baggageInfo.WeightPerPcs, WeightUnits = weightUnits };
            var weightConverted = MeasurementsConverter.ToUserWeight(weight);
            return MeasurementsFormatter.FormatWeight(weightConverted);
        }
    }

    #region ActionResolver

    /// <summary>
    /// Opens the baggage rules for one marketing carrier. The carrier id, flow type and screen are
    /// captured at mapping time and used only when the button is pressed.
    /// </summary>
    internal class BaggageRulesActionResolver : OfferAmenityViewModel.IOfferAmenityActionResolver
    {
        private readonly string _marketingCarrierId;
        private readonly FlowType _flowType;
        private readonly GlobalConstants.AnalyticsEvents.ItineraryDetailsType _screen;

        public BaggageRulesActionResolver(string marketingCarrierId, FlowType flowType, GlobalConstants.AnalyticsEvents.ItineraryDetailsType screen)
        {
            _flowType = flowType;
            _screen = screen;
            _marketingCarrierId = marketingCarrierId;
        }

        public void OnClick()
        {
            // The carrier URI is resolved at click time. A null or empty result means no carrier
            // page is known, so the generic standard baggage rules screen opens instead.
            var baggageUri = App.IoCContainer.Resolve<ICarrierUriRepository>().GetBaggageRulesUri(_marketingCarrierId);
            if (string.IsNullOrEmpty(baggageUri))
            {
                App.IoCContainer.Resolve<ICoreNavigationService>().NavigateTo(new SingleScreen(typeof(StandardBaggageRulesViewModel)));
                OfferDetailsAnalytics.Instance.OnAmenitiesBaggageRulesSelected(_flowType, _screen);
                return;
            }

            // The carrier page opens with the top bar forced on and with no confirmation on going
            // back.
            App.IoCContainer.Resolve<IWebViewLauncher>().LaunchWebView(
                new UrlWebViewArguments(baggageUri)
                {
                    ForceShowingTopBar = true,
                    ConfirmBackAction = false
                });

            // The same analytics event is sent on both paths, after navigation has started.
            OfferDetailsAnalytics.Instance.OnAmenitiesBaggageRulesSelected(_flowType, _screen);
        }
    }

    /// <summary>
    /// Does no navigation itself: pressing the fare rules button only publishes
    /// OfferAmenitiesFareRulesSelected through the event aggregator, for whatever subscribes to it.
    /// </summary>
    internal class FareRulesActionResolver : OfferAmenityViewModel.IOfferAmenityActionResolver
    {
        public void OnClick()
        {
            App.IoCContainer.Resolve<IEventAggregator>().Publish(new OfferAmenitiesFareRulesSelected());
        }
    }

    #endregion
}
