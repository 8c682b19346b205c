/*
 * Event message without fields; receiving it is the whole signal.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.EventMessages.SearchFlights
{
    using Core.BL.EventsHub;

    public class OfferDetailsResultObtained : EventMessage
    {
    }
}
