/*
 * Builds a typed model of a carrier URI from the DTO container by casting its stored integers to
 * enums, and gives the model and its properties hash codes computed from their content. The
 * model's hash folds its own fields together with each property's hash in enumeration order, so
 * two models whose fields match and whose properties match in the same order get the same hash.
 */
using System.Collections.Generic;
using System.Linq;
using BRIRIBEX.Carriers.DTOs;
using BRIRIBEX.Carriers.Models.Enums;

namespace BRIRIBEX.Carriers.Models
{
    public class CarrierUriModel
    {
        public CarrierUriModel() { }
        /// <summary>
        /// Needs a container whose CarrierCheckInUri is not null; the casts are unchecked, so an
        /// integer with no matching enum member is kept as that raw value.
        /// </summary>
        public CarrierUriModel(CarrierUriDTOContainer uriContainer)
        {
            CarrierId = uriContainer.CarrierCheckInUri.CarrierId;
            ResourceType = (CarrierUriResourceType)uriContainer.CarrierCheckInUri.ResourceType;
            HttpRequestType = (HttpRequestType)uriContainer.CarrierCheckInUri.HttpRequestType;
            Data = uriContainer.CarrierCheckInUri.Data;
            // ToArray takes a snapshot, so later changes to the container's list do not reach the
            // model.
            Properties = (from p in uriContainer.CheckInProps
                          select new CarrierUriPropModel
                                     {
                                         Type = (CarrierUriDataType) p.CarrierUriDataType,
                                         HtmlElementType = (HtmlElementType)p.HtmlElementType,
                                         Data = p.Data
                                     }).ToArray();
        }

        public string CarrierId { get; set; }
        public CarrierUriResourceType ResourceType { get; set; }
        public string Data { get; set; }
        public HttpRequestType HttpRequestType { get; set; }
        public IEnumerable<CarrierUriPropModel> Properties { get; set; }

        public override int GetHashCode()
        {
            // The same fields are hashed in two opposite orders and joined as text, e.g. hashOne
            // 12 and hashTwo -7 give "12--7", and that text is hashed again.
            var hashOne = (CarrierId + ResourceType.ToString() + Data + HttpRequestType.ToString()).GetHashCode();
            var hashTwo = (HttpRequestType.ToString() + Data + ResourceType.ToString() + CarrierId).GetHashCode();
            var finalHash = string.Format("{0}-{1}", hashOne, hashTwo); 

            // Null or empty Properties leave only the field hash; otherwise each property's hash
            // is appended in order, so reordering the properties usually changes the result.
            if (Properties != null && Properties.Any())
            {
                var propHashes = new System.Text.StringBuilder(finalHash);

                foreach (var prop in Properties)
                    propHashes.Append(prop.GetHashCode());

                finalHash = propHashes.ToString();
            }
            var hash = finalHash.GetHashCode();
            return hash;
        }
    }

    public class CarrierUriPropModel
    {
        public CarrierUriDataType Type { get; set; }
        public HtmlElementType HtmlElementType { get; set; }
        public string Data { get; set; }

        /// <summary>
        /// Uses the same two-order string scheme as CarrierUriModel; a null Data joins as empty
        /// text.
        /// </summary>
        public override int GetHashCode()
        {
            var hashOne = (Type.ToString() + HtmlElementType.ToString() + Data).GetHashCode();
            var hashTwo = (Data + HtmlElementType.ToString() + Type.ToString()).GetHashCode();
            var finalHash = string.Format("{0}-{1}", hashOne, hashTwo);
            var hash = finalHash.GetHashCode();
            return hash;
        }
    }
}
