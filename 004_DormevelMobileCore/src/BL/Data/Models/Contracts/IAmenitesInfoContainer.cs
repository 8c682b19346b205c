/*
 * Read-only source of aircraft type, amenities response and transport type, exposed as inputs to a
 * conversion.
 */
using BRIRIBEX.Web.Models.Amenities;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;

namespace Dormevel.Mobile.Core.BL.Data.Models.Contracts
{
    public interface IAmenitesInfoContainer
    {
        string AircraftTypeToConvert { get; }

        AmenitiesNativeApiResponse AmenitiesToConvert { get; }

        AircraftTransportType TransportTypeToConvert { get; }
    }
}
