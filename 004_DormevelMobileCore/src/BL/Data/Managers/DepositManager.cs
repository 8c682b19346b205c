/*
 * Stores and reads labelled string values in the deposit repository. Get, Get<T> and Set find a
 * record by label, ignoring case, and treat it as one value per label; Set updates that record in
 * place or inserts a new one. GetByData and SetByData match on label and data together, so
 * SetByData can add several records under one label. Errors are logged and swallowed: reads then
 * return an empty string or default(T), and writes store nothing.
 */
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.DAL.Entities;
using Dormevel.Mobile.Core.DAL.Repositories.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using System;

namespace Dormevel.Mobile.Core.BL.Data.Managers
{
   public sealed class DepositManager : IDepositManager
   {
      private readonly IRepository<DepositEntity> _depositRepository;
      private readonly ILogger _logger;

      public DepositManager(IRepository<DepositEntity> depositRepository, ILogger logger)
      {
         _depositRepository = depositRepository;
         _logger = logger;
      }

      public string Get(string label)
      {
         try
         {
            if (string.IsNullOrEmpty(label))
            {
               // An empty label throws here only to reach the catch below, so the caller gets a
               // logged error and an empty string.
               throw new ArgumentNullException();
            }
            DepositEntity deposit = _depositRepository.FirstOrDefault(m => m.Label.ToUpper() == label.ToUpper());

            return deposit != null ? deposit.Data : string.Empty;
         }
         catch (Exception e)
         {
            _logger.Error("DepositManager", e.Message, e);
            return string.Empty;
         }
      }

      public DepositEntity GetByData(string label, string data)
      {
            // Both label and data are compared ignoring case; returns null when no record matches.
            return _depositRepository.FirstOrDefault(m => string.Equals(m.Label, label, StringComparison.OrdinalIgnoreCase) && string.Equals(m.Data, data, StringComparison.OrdinalIgnoreCase));
      }

      public T Get<T>(string label)
      {
         try
         {
            if (string.IsNullOrEmpty(label))
            {
               throw new ArgumentNullException();
            }
            DepositEntity deposit = _depositRepository.FirstOrDefault(m => m.Label.ToUpper() == label.ToUpper());

            // Data is deserialized with BaseEntity.Deserialize; a parse failure lands in the catch
            // and returns default(T).
            return deposit != null ? BaseEntity.Deserialize<T>(deposit.Data) : default(T);
         }
         catch (Exception e)
         {
            _logger.Error("DepositManager", e.Message, e);
            return default(T);
         }
      }

      public void Set(string label, string data)
      {
         try
         {
            if (string.IsNullOrEmpty(label))
            {
               throw new ArgumentNullException();
            }
            DepositEntity deposit = _depositRepository.FirstOrDefault(m => m.Label.ToUpper() == label.ToUpper());

            // Upsert: a new record gets both timestamps, while an existing one gets only a new
            // UpdateDateUtc and Data.
            if (deposit == null)
            {
               var depositNew = new DepositEntity
               {
                  CreateDateUtc = DateTime.UtcNow,
                  UpdateDateUtc = DateTime.UtcNow,
                  Label = label,
                  Data = data
               };

               _depositRepository.Insert(depositNew);
            }
            else
            {
               deposit.UpdateDateUtc = DateTime.UtcNow;
               deposit.Data = data;

               _depositRepository.Update(deposit);
            }
         }
         catch (Exception e)
         {
            _logger.Error("DepositManager", e.Message, e);
         }
      }

      public void SetByData(string label, string data)
      {
         try
         {
            // If the same label and data pair already exists (compared ignoring case), nothing is
            // inserted, so repeated calls add only one record.
            var deposit = GetByData(label, data);
            if (deposit != null)
            {
               return;
            }

            var depositNew = new DepositEntity
            {
               CreateDateUtc = DateTime.UtcNow,
               UpdateDateUtc = DateTime.UtcNow,
               Label = label,
               Data = data
            };

            _depositRepository.Insert(depositNew);
         }
         catch (Exception e)
         {
            _logger.Error(nameof(SetByData), e.Message, e);
         }
      }
   }
}
