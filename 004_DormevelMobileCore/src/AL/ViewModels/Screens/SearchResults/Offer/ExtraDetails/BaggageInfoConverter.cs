using System.Linq;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.ExtraDetails
{
    /// <summary>
    /// Методы для трансляции базовой нативной модели приложения в клиентскую.
    /// </summary>
    /// <remarks>
    /// Работает исключительно с информатион о багаже иза бронирования.
    /// Если получена информация о багаже из поиска, то она будет получена на поисковой выдаче и оттуда передаваться на вью модель.
    /// </remarks>
    public static class BaggageInfoConverter
    {
        /// <summary>
        /// Смапить <see cref="AirPassengerSectorNativeApiModel.BaggageInfo"/> на вью модель.
        /// </summary>
        /// <param name="baggageViewModel">Вью модель для отображения информации о багаже.</param>
        /// <param name="firstPassengerBookingInfo">Модели пассажиров первого пассажира (для багажа все пассажиры идентичны).</param>
        public static void TranslateLegBaggage(
            this BaggageInfoViewModel baggageViewModel,
            AirPassengerSectorNativeApiModel[] firstPassengerBookingInfo)
        {
            // No booking info, or no sector with baggage data, is passed on as -1 pieces.
            if (firstPassengerBookingInfo == null || firstPassengerBookingInfo.All(b => b.BaggageInfo == null))
            {
                baggageViewModel.CheckedBags.SetBaggage(-1);
                return;
            }

            // Sectors without baggage data are skipped; the smallest piece count wins, so 2, 1 and
            // 2 pieces across sectors show as 1.
            var minPiecesOfLuggage = firstPassengerBookingInfo
                .Where(b => b.BaggageInfo != null)
                .Min(bg => bg.BaggageInfo.Pcs);

            baggageViewModel.CheckedBags.SetBaggage(minPiecesOfLuggage);
        }
    }
}
