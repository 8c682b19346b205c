/*
 * Clears outdated data for a type constrained to IMortalEntity, which carries TimeToDie.
 */
using Dormevel.Mobile.Core.DAL.Entities.Cache;

namespace Dormevel.Mobile.Core.DAL.Repositories.Contracts
{
    public interface IOutdatedDataCleaner<T> where T : IMortalEntity
    {
        void ClearOutdatedData();
    }
}
