using System;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order;
using Dormevel.Mobile.Core.DAL.Entities;
using Dormevel.Mobile.Core.DAL.Entities.Deals;
using SQLite;
using Dormevel.Mobile.Core.DL.Managers.Contracts;
using Dormevel.Mobile.Core.DAL.Repositories.Contracts;
using System.Linq;
using System.Collections.Generic;

namespace Dormevel.Mobile.Core.BL.Data.Managers
{
    /// <summary>
    /// Perform data migration of existed applications.
    /// </summary>
    internal sealed class MigrationManager : BaseManager
    {
        /// <summary>
        /// user_version is an integer that SQLite keeps in the database file header; it reads 0
        /// until it is set.
        /// </summary>
        private const string _sqlUserVersion = "PRAGMA user_version";
        private const string _sqlSetUserVesion = "PRAGMA user_version = {0}";

        private IDatabaseManager _dbManager;
        private IDatabaseManager DbManager
        {
            // Resolved from the container on first use and reused by every later call.
            get { return _dbManager ?? (_dbManager = App.IoCContainer.Resolve<IDatabaseManager>()); }
        }

        protected override string Caller
        {
            get { return "MigrationManager"; }
        }


        public void Migrate(bool isFirstLuanch) 
        {
            // A fresh install has no old data to convert, so it is only marked as current.
            if(isFirstLuanch) 
            {
                RecordMigrationCompleted();
                return;
            }

            if(IsMigrationCompleted())
                return;

            // For example, version 1 skips the past-search step (which needs a version below 1)
            // and runs the order step (which needs a version below 2).
            int databaseVersion = GetDatabaseVersion();
            TripTypePastSearchesMigration(databaseVersion);
            OrderImprovementsMigration(databaseVersion);

            // Written even if a step only logged an error, so that step will not run again on
            // later launches.
            RecordMigrationCompleted();
        }


        private bool IsMigrationCompleted() 
        {
            return GetDatabaseVersion() == GlobalConstants.Database.LastVersion;
        }

        private void RecordMigrationCompleted() 
        {
            SetDatabaseVersion(GlobalConstants.Database.LastVersion);
        }


        #region Ticket #16302: New "Trip Type" dimension for Round Trips
        private void TripTypePastSearchesMigration(int dbVersion) 
        {
            // Runs only for version 0.
            if(dbVersion >= 1)
                return;

            try 
            {
                // Delete PastSearches update schedule flag
                string deleteQuery = "DELETE FROM DepositEntity WHERE Label = ?";
                DbManager.Connection.Execute(deleteQuery, GlobalConstants.DepositLabel.PastSearchesUpdaterLabel);

                // Create new table. We don't need old data
                string dropQuery = "DROP TABLE AirPastSearchEntity";
                // SQLite raises an error when the table is absent, so CreateTable is then skipped
                // and the exception is only logged.
                DbManager.Connection.Execute(dropQuery);
                DbManager.Connection.CreateTable<AirPastSearchEntity>();
            }
            catch(Exception ex) 
            {
                Logger.Error(Caller, ex.Message, ex);
            }
        }
        #endregion

        #region Ticket #17159: XO Page/UI/data updates
        private void OrderImprovementsMigration(int dbVersion) 
        {
            // Runs for versions 0 and 1.
            if(dbVersion >= 2)
                return;

            try 
            {
                // Move parts from JSON column of order table to own column
                IRepository<OrderEntity> orderRepository = App.IoCContainer.Resolve<IRepository<OrderEntity>>();
                IEnumerable<OrderEntity> orders = orderRepository.All();
                foreach(OrderEntity orderEntity in orders) 
                {
                    // The entity is updated even when copying failed partway, because
                    // CopyOrderFieldsToEntity logs its own errors and returns normally.
                    CopyOrderFieldsToEntity(orderEntity);
                    DbManager.Connection.Update(orderEntity);
                }
            }
            catch(Exception ex) 
            {
                Logger.Error(Caller, ex.Message, ex);
            }
        }

        private void CopyOrderFieldsToEntity(OrderEntity orderEntity) 
        {
            try 
            {
                // A deserialization failure, or a null result reaching .Status, is logged, and the
                // entity keeps whatever fields were set before the failure.
                OrderViewModel order = BaseEntity.Deserialize<OrderViewModel>(orderEntity.Order);
                orderEntity.OrderReservationStatus = order.Status;

                // The arrival time comes from the last sector of the last leg. It stays unchanged
                // when there is no air part, no leg or no sector.
                var lastSector = order?.Air?.AirItineraryBest.Legs.LastOrDefault()?.Sectors.LastOrDefault();
                if(lastSector != null) 
                {
                    orderEntity.ArrivalDateBestUtc = lastSector.ArrivalDateBestUtc;
                }
            }
            catch(Exception ex) 
            {
                Logger.Error(Caller, ex.Message, ex);
            }
        }
        #endregion

        #region Non-ticket-related stuff
        private int GetDatabaseVersion() 
        {
            // Returns 0 for a database whose version was never set.
            return DbManager.Connection.ExecuteScalar<int>(_sqlUserVersion);
        }

        private void SetDatabaseVersion(int version) 
        {
            DbManager.Connection.Execute(string.Format(_sqlSetUserVesion, version));
        }
        #endregion
    }
}
