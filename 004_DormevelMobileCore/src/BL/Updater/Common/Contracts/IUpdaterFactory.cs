/*
 * Returns the IUpdater for a given update type.
 */
using Dormevel.Mobile.Core.BL.Updater.Enums;
using Dormevel.Mobile.Core.BL.Updater.Updaters.Contracts;


namespace Dormevel.Mobile.Core.BL.Updater.Common.Contracts
{
    public interface IUpdaterFactory
    {
        IUpdater GetUpdater(UpdateType updateType);
    }
}
