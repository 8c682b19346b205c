using Dormevel.Mobile.Core.BL.EventsHub;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.EventMessages
{
    /// <summary>
    /// Сообщение, что на детализации рейса из удобств полета выбрали просмотр информации о правилах обмена/возрата по тарифу.
    /// </summary>
    public class OfferAmenitiesFareRulesSelected : EventMessage { }
}
