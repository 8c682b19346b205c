/*
 * Provides shared plumbing for manager classes: a logger and event hub, taken from the constructor
 * or resolved from App.IoCContainer on first use, plus three helpers that reconcile stored
 * entities with incoming DTOs matched by external id. RemoveLocalIfNeeded deletes local rows whose
 * ExternalId is absent from the DTOs. InsertNew inserts mapped DTOs whose Id has no local row.
 * UpdateLocal rewrites each local row that has a matching DTO. For local ids {1,2,3} and DTO ids
 * {2,3,4}, the three calls remove 1, insert 4 and update 2 and 3.
 */
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Core.DAL.Repositories.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dormevel.Mobile.Core.BL.Data.Managers
{
   public abstract class BaseManager
   {
      private ILogger _logger;
      private IEventAggregator _eventHub;
      protected abstract string Caller { get; }

      /// <summary>
      /// Resolved lazily, so subclasses built with the parameterless constructor still get a logger
      /// on first access.
      /// </summary>
      protected ILogger Logger => _logger ?? (_logger = App.IoCContainer.Resolve<ILogger>());

      protected IEventAggregator EventHub => _eventHub ?? (_eventHub = App.IoCContainer.Resolve<IEventAggregator>());

      protected BaseManager()
      {
      }

      protected BaseManager(IEventAggregator eventAggregator, ILogger logger)
      {
         _eventHub = eventAggregator;
         _logger = logger;
      }

      protected TEnt[] RemoveLocalIfNeeded<T, TEnt, TDto>(IEnumerable<IDtoWithId<T>> dtos, IEnumerable<TEnt> localEntities, IRepository<TEnt> repository) 
            where TEnt : class, IEntityWithExternalId<T>, new()
      {
         // Except yields distinct ids, so each stale id is listed once; the join below then picks
         // up every local entity carrying it.
         IEnumerable<T> idsToRemove = localEntities.Select(e => e.ExternalId).Except(dtos.Select(re => re.Id));
         if (idsToRemove.Any())
         {
            TEnt[] entitiesToRemove = localEntities.Join(idsToRemove, ent2R => ent2R.ExternalId, id2R => id2R, (ent2R, id2R) => ent2R)
                                                   .ToArray();

            repository.Delete(entitiesToRemove);
            return entitiesToRemove;
         }
         // Returns null, not an empty array, when nothing is stale.
         return null;
      }

      protected TEnt[] InsertNew<T, TEnt, TDto>(IEnumerable<TDto> dtos, IEnumerable<IEntityWithExternalId<T>> localEntities, IRepository<TEnt> repository, Func<TDto, TEnt> mapper)
         where TEnt : class, new()
         where TDto : IDtoWithId<T>
      {
         IEnumerable<T> idsToArr = dtos.Select(e => e.Id).Except(localEntities.Select(re => re.ExternalId));
         if (idsToArr.Any())
         {
            TEnt[] entitiesToArr = dtos.Join(idsToArr, dto2Ins => dto2Ins.Id, id2Ins => id2Ins, (dto2Ins, id2Ins) => mapper(dto2Ins))
                                       .ToArray();
            repository.Insert(entitiesToArr);
            return entitiesToArr;
         }
         else
         {
            return Array.Empty<TEnt>();
         }
      }

      protected IEnumerable<TEnt> UpdateLocal<T, TEnt, TDto>(IEnumerable<TDto> dtos, IEnumerable<TEnt> localEntities, IRepository<TEnt> repository,Func<TDto, TEnt, TEnt> mapper)
          where TEnt : class, IEntityWithExternalId<T>, new()
          where TDto : IDtoWithId<T>
      {
         if (!localEntities.Any())
         {
            return Array.Empty<TEnt>();
         }

         // Inner join: entities without a DTO are skipped, and the mapper runs for every match
         // with no change check.
         TEnt[] entitiesToUpdate = localEntities.Join(dtos, ent2Upd => ent2Upd.ExternalId, dto => dto.Id, (ent2Upd, dto) => mapper(dto, ent2Upd)).ToArray();

         if (entitiesToUpdate.Any())
         {
            repository.Update(entitiesToUpdate);
         }
         return entitiesToUpdate;
      }
   }
}
