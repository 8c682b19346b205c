/*
 * Takes a rating callback with a trigger type and returns a Boolean, and separately stores a
 * RateAppModel dialog result.
 */
using System;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Models;

namespace Dormevel.Mobile.Core.BL.Data.Managers.Contracts
{
    public interface IRateAppManager
    {
        bool RateAppIfNeeded(Action<RateAppModel> rateAction, RateDialogTriggerType triggerType);

        void SaveRateDialogResult(RateAppModel dialogResult);
    }
}
