/*
 * Asks the rate-app manager, on a background task and optionally after a delay, whether to show
 * the rating dialog. If the manager shows it, the caller's action is passed to the dialog. If it
 * does not, the action runs right away. The method returns true at once, before the manager has
 * been asked.
 */
using System;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.Services;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;

namespace Dormevel.Mobile.Droid.AL.Services
{
    public class RateThisAppService : IRateThisAppService
    {
        private readonly IRateAppManager _rateAppManager;

        public RateThisAppService(IRateAppManager rateAppManager)
        {
            _rateAppManager = rateAppManager;
        }

        public bool RateAppIfNeeded(RateDialogTriggerType rateTriggerType = RateDialogTriggerType.Client, int secondsDelay = 0, Action action = null)
        {
            // The work is started with Task.Run and never awaited, so the result of the manager's
            // decision never reaches the return value.
            Task.Run(() =>
            {
                var dialog = new RateApp.RateAppDialog();

                if (secondsDelay > 0)
                {
                    // The delay is given in seconds and converted to milliseconds, so 3 becomes a
                    // 3000 ms wait before the manager is asked.
                    Task.Delay(secondsDelay * 1000).ContinueWith((ca) =>
                    {
                        var hasRateDialogShown = _rateAppManager.RateAppIfNeeded(rateAppModel => dialog.Show(rateAppModel, action), rateTriggerType);
                        // When no dialog was shown, the action still runs here, so callers get
                        // their continuation either way.
                        if (!hasRateDialogShown)
                            action?.Invoke();
                    });
                } 
                else
                {
                    var hasRateDialogShown = _rateAppManager.RateAppIfNeeded(rateAppModel => dialog.Show(rateAppModel, action), rateTriggerType);
                    if (!hasRateDialogShown)
                        action?.Invoke();
                }
            });
            return true;
        }
    }
}
