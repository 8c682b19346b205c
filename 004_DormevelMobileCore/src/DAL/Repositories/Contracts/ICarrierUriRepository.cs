/*
 * Repository of carrier URIs that also returns a carrier's baggage-rules URI by id.
 */
using Dormevel.Mobile.Core.DAL.Entities;

namespace Dormevel.Mobile.Core.DAL.Repositories.Contracts
{
    public interface ICarrierUriRepository : IRepository<CarrierUriEntity>
    {
        string GetBaggageRulesUri(string carrierId);
    }
}
