/*
 * Shows a rate-app prompt when needed. By default it uses the leg-landed trigger, no delay and no
 * follow-up action.
 */
using System;
using Dormevel.Mobile.Core.BL.Data.Enums;

namespace Dormevel.Mobile.Core.AL.Services
{
    public interface IRateThisAppService
    {
        bool RateAppIfNeeded(RateDialogTriggerType rateTriggerType = RateDialogTriggerType.LegLanded, int secondsDelay = 0, Action action = null);
    }
}
