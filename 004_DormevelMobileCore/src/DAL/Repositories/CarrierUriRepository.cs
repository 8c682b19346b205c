/*
 * Looks up the general baggage-rules address stored for a carrier and returns the Data of the
 * first matching row, or null when the carrier id is null or empty or when no row matches.
 */
using BRIRIBEX.Carriers.Models.Enums;
using Dormevel.Mobile.Core.DAL.Entities;
using Dormevel.Mobile.Core.DAL.Repositories.Contracts;
using Dormevel.Mobile.Core.DL.Managers.Contracts;

namespace Dormevel.Mobile.Core.DAL.Repositories
{
    public class CarrierUriRepository : Repository<CarrierUriEntity>, ICarrierUriRepository
    {
        public CarrierUriRepository(IDatabaseManager databaseManager) : base(databaseManager)
        {
        }

        public string GetBaggageRulesUri(string carrierId)
        {
            if (string.IsNullOrEmpty(carrierId))
            {
                return null;
            }

            // The carrier id match is ordinal and case-sensitive.
            var carrierUriEntity = FirstOrDefault(
                l => l.CarrierId.Equals(carrierId) && l.ResourceType == CarrierUriResourceType.BaggageGeneralUri);
            return carrierUriEntity?.Data;
        }
    }
}
