/*
 * Removes stored account data and clears the web cache through services resolved from the IoC
 * container. Account clearing deletes the subscriber entry first, then the weak sign-in account
 * and the main account, each only when it is found.
 */
using System;
using Dormevel.Mobile.Core.AL.AccountStorage.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models;
using Dormevel.Mobile.Core.Utils.ClearTool.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;

namespace Dormevel.Mobile.Core.Utils.ClearTool
{
    public static class DataClearService
    {
        public static void ClearAccountStorage()
        {
            // One try block covers every step, so an exception stops the remaining deletions. The
            // exception is logged, and any failure while logging is swallowed, so the method does
            // not raise it.
            try
            {
                var storage = App.IoCContainer.Resolve<IAccountStorage>();

                storage.Delete(GlobalConstants.Application.SubscriberStorageId);

                var weakLoginAccount = storage.Get<Account>(GlobalConstants.Application.WeakSignInAccountStorageId);
                if (weakLoginAccount != null)
                {
                    storage.Delete(weakLoginAccount, GlobalConstants.Application.WeakSignInAccountStorageId);
                }

                var account = storage.Get<Account>(GlobalConstants.Application.AccountStorageId);
                if (account != null)
                {
                    storage.Delete(account, GlobalConstants.Application.AccountStorageId);
                }
            }
            catch (Exception ex)
            {
                try
                {
                    App.IoCContainer.Resolve<ILogger>()?.Error(nameof(ClearAccountStorage), ex.Message, ex);
                }
                catch
                {

                }
            }
        }

        public static void ClearWebCache()
        {
            // Not wrapped in a try, so a failure in resolving or cleaning reaches the caller. A
            // null cleaner is skipped.
            App.IoCContainer.Resolve<IWebCacheCleaner>()?.DoClean();
        }
    }
}
