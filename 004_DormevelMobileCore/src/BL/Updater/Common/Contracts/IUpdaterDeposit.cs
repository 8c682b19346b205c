/*
 * Stores update timing. It records the last update along with whether it succeeded, and answers
 * staleness and offline checks against an interval.
 */
using Dormevel.Mobile.Core.BL.Updater.Enums;
using Dormevel.Mobile.Core.BL.Updater.Updaters.Contracts;
using System;
using System.Dynamic;

namespace Dormevel.Mobile.Core.BL.Updater.Common.Contracts
{
    public interface IUpdaterDeposit
    {
        bool IsDataOutdated(TimeSpan syncInterval);
        bool IsOfflineMoreThan(TimeSpan syncInterval);
        void RecordLastUpdateDate(bool isSuccess);
    }
}
