/*
 * Holds a trip shared with the user: its key, order id, contacts, order and sector view models,
 * and viewed, muted and outdated flags. MakerName reads a name from the contact list and is left
 * out of JSON.
 */
using BRIRIBEX.Web.Models.Enums;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using BRIRIBEX.Web.Models.Users;

namespace Dormevel.Mobile.Core.AL.ViewModels.Entities.SharedTrip
{
    public sealed class SharedTripViewModel : IOrderContainer
    {
        public string Key { get; set; }

        public string OrderId { get; set; }

        public IEnumerable<ContactInfoSummary> ContactInfo { get; set; }

        public OrderViewModel Order { get; set; }

        public OrderAirItinerarySectorViewModel Sector { get; set; }

        public bool IsViewed { get; set; }

        public bool IsMuted { get; set; }

        public bool IsOutdated { get; set; }

        public string OutdatedSectorVirtualId { get; set; }

        [JsonIgnore]
        public string MakerName
        {
            get
            {
                // Matches only entries whose ContactType equals Name and Traveler OR-ed together
                // exactly; an entry with just Name, or with extra flags, is not picked. A null
                // ContactInfo makes FirstOrDefault throw.
                ContactInfoSummary name = ContactInfo.FirstOrDefault(p => p.ContactType == (ContactTypesEnum.Name | ContactTypesEnum.Traveler));
                if (name == null)
                {
                    return string.Empty;
                }

                return name.Value;
            }
        }
    }
}
