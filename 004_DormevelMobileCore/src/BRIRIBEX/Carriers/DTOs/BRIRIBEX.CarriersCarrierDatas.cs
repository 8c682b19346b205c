/*
 * Plain data holders for a carrier URI and its properties; the container pairs one CarrierUriDTO
 * with its property list, which CarrierUriModel reads to build a typed model.
 */
using System.Collections.Generic;
using System.Linq;
using BRIRIBEX.Carriers.Models;

namespace BRIRIBEX.Carriers.DTOs
{
    public class CarrierUriDTO
    {
        public long ExternalId;
        public string CarrierId;
        public int ResourceType;
        public string Data;
        public int HttpRequestType;
    }

    public class CarrierUriDTOContainer
    {
        public CarrierUriDTOContainer()
        {
            
        }

        public CarrierUriDTOContainer(CarrierUriDTO carrierCheckInUri, IEnumerable<CarrierUriPropDTO> checkInProps)
        {
            CarrierCheckInUri = carrierCheckInUri;
            // A null props argument becomes an empty list, an argument that is already an IList is
            // kept by reference, and any other sequence is copied with ToList.
            CheckInProps = checkInProps != null ? checkInProps as IList<CarrierUriPropDTO> ?? checkInProps.ToList() : new List<CarrierUriPropDTO>();
        }

        public CarrierUriDTO CarrierCheckInUri { get; private set; }
        public IList<CarrierUriPropDTO> CheckInProps { get; private set; }
    }

    public class CarrierUriPropDTO
    {
        public long ExternalId;
        public long CarrierUriId;
        public int CarrierUriDataType;
        public int HtmlElementType;
        public string Data;
    }
}
