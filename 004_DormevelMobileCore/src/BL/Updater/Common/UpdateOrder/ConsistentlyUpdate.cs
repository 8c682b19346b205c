/*
 * Runs every updater the registry enumerates, one after another, awaiting each before starting the
 * next. It stops before the next updater once the token is cancelled or the user is no longer
 * logged in. Exceptions from an updater are not caught here, so they end the loop and reach the
 * caller.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Common.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Core.Utils.WebClient;

namespace Dormevel.Mobile.Core.BL.Updater.Common.UpdateOrder
{
    [Obsolete]
    public class ConsistentlyUpdate : IBackgroundUpdateOrder
    {
        private IUpdatersRegistry _registry;
        private IAuthenticationManager _authManager;
        private ILogger _logger;

        private string Caller => nameof(ConsistentlyUpdate);

        public ConsistentlyUpdate(IUpdatersRegistry registry,
                                  IAuthenticationManager authManager,
                                  ILogger logger)
        {
            _registry = registry;
            _authManager = authManager;
            _logger = logger;
        }

        public async Task ProceedUpdates(CancellationToken token, RequestPriority priority, bool isUpdatingEvents)
        {
            foreach (var updater in _registry)
            {
                // Checked only between updaters, so one already running finishes before
                // cancellation or logout takes effect.
                if (token.IsCancellationRequested || !_authManager.IsLoggedIn)
                {
                    break;
                }
                await updater.Update(token, priority, isUpdatingEvents);
            }
        }
    }
}
