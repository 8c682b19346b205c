/*
 * Keeps a single user calendar in the deposit repository as a serialized record stored under a
 * fixed label. Save inserts that record the first time and then overwrites its Data. Get
 * deserializes it back, and Delete removes it. Each method finds the record again with the same
 * label lookup, so they need no shared state beyond the repository. Save and Get use the
 * BaseEntity serializer pair, so what Save writes is what Get reads.
 */
using System;
using System.Linq;
using Dormevel.Mobile.Core.AL.Calendar.Utils;
using Dormevel.Mobile.Core.DAL.Entities;
using Dormevel.Mobile.Core.DAL.Repositories.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;

namespace Dormevel.Mobile.Core.AL.Calendar.Managers
{
    public class CalendarManagerBase
    {
        private const string Caller = "CalendarManagerBase";

        protected readonly ILogger Logger;
        protected readonly IRepository<DepositEntity> DepositRepository;

        public CalendarManagerBase(IRepository<DepositEntity> depositRepository, ILogger logger)
        {
            Logger = logger;
            DepositRepository = depositRepository;
        }

        public void SaveUserCalendar(Models.Calendar userCalendar)
        {
            Logger.Debug($"{Caller}.SaveUserCalendar()", string.Empty);
            // A null calendar is ignored, not treated as a delete, so any stored calendar stays as
            // it was.
            if (userCalendar == null)
            {
                return;
            }
            // The first record with the user-calendar label is the one used; whether it exists
            // decides between insert and update.
            var depositEntity = DepositRepository.FirstOrDefault(m => m.Label.Equals(GlobalConstants.DepositLabel.UserCalendarLabel));
            if (depositEntity == null)
            {
                DepositRepository.Insert(
                    new DepositEntity
                    {
                        CreateDateUtc = DateTime.UtcNow,
                        UpdateDateUtc = DateTime.UtcNow,
                        Label = GlobalConstants.DepositLabel.UserCalendarLabel,
                        Data = BaseEntity.Serialize(userCalendar)
                    });
                Logger.Debug($"{Caller}.SaveUserCalendar()", $"Insert New User Calendar");
            }
            else
            {
                // Only Data is replaced; the record keeps its Id and CreateDateUtc.
                depositEntity.Data = BaseEntity.Serialize(userCalendar);
                DepositRepository.Update(depositEntity);
                Logger.Debug($"{Caller}.SaveUserCalendar()", "Update Existing User Calendar");
            }
        }

        public void DeleteUserCalendar()
        {
            Logger.Debug($"{Caller}.DeleteUserCalendar()", string.Empty);
            var depositEntity = DepositRepository.FirstOrDefault(m => m.Label.Equals(GlobalConstants.DepositLabel.UserCalendarLabel));
            if (depositEntity != null)
            {
                DepositRepository.Delete(depositEntity.Id);
            }
        }

        public Models.Calendar GetUserCalendar()
        {
            Logger.Debug($"{Caller}.GetUserCalendar()", string.Empty);
            var depositEntity = DepositRepository.FirstOrDefault(m => m.Label.Equals(GlobalConstants.DepositLabel.UserCalendarLabel));
            // Returns null both when no record exists and when its Data is null or empty, so
            // callers cannot tell these cases apart.
            if (!string.IsNullOrEmpty(depositEntity?.Data))
            {
                return BaseEntity.Deserialize<Models.Calendar>(depositEntity.Data);
            }

            return null;
        }
    }
}
