/*
 * Enumerable set of updaters that can also look one up by update type.
 */
using System.Collections.Generic;
using Dormevel.Mobile.Core.BL.Updater.Enums;
using Dormevel.Mobile.Core.BL.Updater.Updaters.Contracts;

namespace Dormevel.Mobile.Core.BL.Updater.Common.Contracts
{
    public interface IUpdatersRegistry : IEnumerable<IUpdater>
    {
        IUpdater FindUpdater(UpdateType updaterType);
    }
}
