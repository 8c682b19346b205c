/*
 * Creates an OutdatedDataCleaner for any IEntity type that also implements IMortalEntity, handing
 * it the given logger and database manager. Each call returns a new instance typed as
 * IOutdatedDataCleaner.
 */
using Dormevel.Mobile.Core.DAL.Entities.Cache;
using Dormevel.Mobile.Core.DAL.Entities.Contracts;
using Dormevel.Mobile.Core.DAL.Repositories.Contracts;
using Dormevel.Mobile.Core.DL.Managers.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;

namespace Dormevel.Mobile.Core.DAL.Repositories
{
    public class CleaningFactory
    {
        public IOutdatedDataCleaner<T> GetOutdatedDataCleaner<T>(ILogger logger, IDatabaseManager databaseManager)
            where T : class, IEntity, IMortalEntity, new()
        {
            return new OutdatedDataCleaner<T>(logger, databaseManager);
        }
    }
}
