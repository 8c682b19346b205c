/*
 * Reads favorite-itinerary rows and clears outdated ones. GetSignatures runs a parameterized SQL
 * query on the shared connection and returns the Signature of every row whose SearchSignature
 * equals the given value, limited by the clause AndUserId adds. ClearOutdatedData passes the work
 * to a cleaner that is created on the first call.
 */
using System.Collections.Generic;
using System.Linq;
using Dormevel.Mobile.Core.DAL.Entities.FavoriteItinerary;
using Dormevel.Mobile.Core.DAL.Repositories.Contracts;
using Dormevel.Mobile.Core.DL.Managers.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;

namespace Dormevel.Mobile.Core.DAL.Repositories
{
    public sealed class FavoriteItineraryRepository : ViewableRepository<FavoriteItineraryEntity>,
        IFavoriteItineraryRepository
    {
        /// <summary>
        /// Query maps result columns onto properties by name, so this single property has to match
        /// the selected column.
        /// </summary>
        private class SignatureContainer
        {
            public string Signature { get; set; }
        }

        private readonly CleaningFactory _cleaningFactory;

        private IOutdatedDataCleaner<FavoriteItineraryEntity> _cleaner;

        public FavoriteItineraryRepository(
            IDatabaseManager databaseManager,
            CleaningFactory cleaningFactory) : base(databaseManager)
        {
            _cleaningFactory = cleaningFactory;
        }

        public List<string> GetSignatures(string searchSignature)
        {
            var sql = "SELECT " + nameof(SignatureContainer.Signature) + " FROM " + TableName + " WHERE " +
                nameof(FavoriteItineraryEntity.SearchSignature) + " = ? " + AndUserId();

            var containers = DatabaseManager.Connection.Query<SignatureContainer>(sql, searchSignature);
            return containers.Select(x => x.Signature).ToList();
        }

        public void ClearOutdatedData()
        {
            GetCleaner().ClearOutdatedData();
        }

        /// <summary>
        /// The logger is resolved from the app container at this point instead of being injected.
        /// </summary>
        private IOutdatedDataCleaner<FavoriteItineraryEntity> GetCleaner()
        {
            return _cleaner ?? (_cleaner = _cleaningFactory.GetOutdatedDataCleaner<FavoriteItineraryEntity>(
                       App.IoCContainer.Resolve<ILogger>(),
                       DatabaseManager));
        }
    }
}
