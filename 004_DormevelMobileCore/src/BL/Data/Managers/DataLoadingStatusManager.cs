/*
 * Reports the loading status of the updater registered for an update type. It answers Undefined
 * when no updater is found or the updater does not implement ILoadingStatus, since the as-cast
 * yields null in both cases.
 */
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Common.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Enums;
using Dormevel.Mobile.Core.BL.Updater.Updaters.Contracts;

namespace Dormevel.Mobile.Core.BL.Data.Managers
{
   public sealed class DataLoadingStatusManager : BaseManager, ILoadingStatusManager
   {
      private readonly IUpdatersRegistry _registry;

      protected override string Caller => nameof(DataLoadingStatusManager);

      public DataLoadingStatusManager(IUpdatersRegistry registry)
      {
         _registry = registry;
      }

      public LoadingStatus GetLoadingStatusByType(UpdateType updateType)
      {
         IUpdater updater = _registry.FindUpdater(updateType);
         var loadingUpdater = updater as ILoadingStatus;

         return loadingUpdater == null ? LoadingStatus.Undefined : loadingUpdater.GetStatus();
      }
   }
}
