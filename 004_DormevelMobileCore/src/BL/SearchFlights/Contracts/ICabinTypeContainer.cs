/*
 * Contract for an object with a settable cabin type.
 */
using BRIRIBEX.Web.Models.Enums;

namespace Dormevel.Mobile.Core.BL.SearchFlights.Contracts
{
    public interface ICabinTypeContainer
    {
        AircraftCabinEnum CabinType { get; set; }
    }
}
