/*
 * Decides whether the signed-in user's profile is due for a refresh and, if so, fetches it from
 * the profile service into the current account. GetUpdateParams checks the account's UpdateDateUtc
 * and FailUpdateCount against the profile interval and returns a parameter object only when a
 * fetch is needed. GetForceUpdateParams skips that check. ProceedUpdateWithParams reconciles
 * currency and measurement preferences, copies the remote user info and statistics onto
 * AuthManager.User, and on every path past its guards stamps the date, fail count and result and
 * saves the account. A shared flag keeps two fetches from running at once.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using BRIRIBEX.Web.Models.Users;
using Dormevel.Mobile.Core.AL.AccountStorage.Contracts;
using Dormevel.Mobile.Core.AL.Settings.Managers.Contracts;
using Dormevel.Mobile.Core.AL.Settings.Models;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models;
using Dormevel.Mobile.Core.BL.Updater.Common.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Enums;
using Dormevel.Mobile.Core.BL.Updater.Model;
using Dormevel.Mobile.Core.BL.Updater.Updaters.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Updaters.EventArgs;
using Dormevel.Mobile.Core.DAL.Entities;
using Dormevel.Mobile.Core.SL.Services.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Core.Utils.WebClient;
using JetBrains.Annotations;

namespace Dormevel.Mobile.Core.BL.Updater.Updaters
{
    public sealed class UserProfileUpdater : BaseUpdater, IUpdater
    {
        /// <summary>
        /// Each service property resolves from the IoC container on first access and caches the
        /// instance in its backing field, so later calls reuse it.
        /// </summary>
        [NotNull]
        private IAccountStorage AccountStorage => _accountStorage ??= App.IoCContainer.Resolve<IAccountStorage>();

        [NotNull]
        private IPreferencesService PreferencesService =>
            _preferencesService ??= App.IoCContainer.Resolve<IPreferencesService>();

        [NotNull]
        private IUserProfileService ProfileService =>
            _profileService ??= App.IoCContainer.Resolve<IUserProfileService>();

        [NotNull]
        private IAuthenticationManager AuthManager =>
            _authManager ??= App.IoCContainer.Resolve<IAuthenticationManager>();

        public UserProfileUpdater([NotNull] UpdateType updateType,
                                  [NotNull] IUpdaterDeposit updaterDeposit,
                                  [NotNull] IAppSettingsManager settingsManager,
                                  [NotNull] ILogger logger)
            : base(updateType, updaterDeposit, settingsManager, logger)
        {
        }

        protected override string Caller => "UserProfileUpdater";

        /// <summary>
        /// Returns null to mean no update, which covers no logged-in user, a null account, a date
        /// still inside the interval, and any thrown exception.
        /// </summary>
        [CanBeNull]
        protected override BaseUpdateItem GetUpdateParams()
        {
            string methodName = Caller + ".GetUpdateParams()";

            if (!AuthManager.IsLoggedIn)
            {
                Logger.Debug(methodName, "User is not logged in - can't proceed");
                return null;
            }

            try
            {
                Account logini = AuthManager.User;

                if (logini == null)
                {
                    return null;
                }

                //  check If date is expired
                if (DateTime.UtcNow - logini.UpdateDateUtc > GlobalConstants.Update.UserProfileUpdateInterval)
                {
                    if (logini.FailUpdateCount > 0)
                    {
                        Logger.Debug(methodName, "Reset FailUpdateCount");

                        AuthManager.User.UpdateDateUtc   = DateTime.UtcNow;
                        AuthManager.User.FailUpdateCount = 0;
                        // Saves the reset account under the application storage id so the stored
                        // copy matches AuthManager.User.
                        AccountStorage.Save(AuthManager.User, GlobalConstants.Application.AccountStorageId);
                    }
                    else
                    {
                        Logger.Debug(methodName, "User Profile need to be updated");
                        return new UserProfileUpdateParams();
                    }
                }

                Logger.Debug(methodName, "User Profile is Up to Date");

                return null;
            }
            catch (Exception e)
            {
                Logger.Error(methodName, e.Message, e);
                return null;
            }
        }

        /// <summary>
        /// Forced updates still require a logged-in user but ignore the interval and the fail
        /// count.
        /// </summary>
        [CanBeNull]
        protected override BaseUpdateItem GetForceUpdateParams(params object[] args)
        {
            if (!AuthManager.IsLoggedIn)
            {
                Logger.Debug("GetForceUpdateParams", "User is nots logged in - can't proceed");
                return null;
            }

            return new UserProfileUpdateParams();
        }

        /// <summary>
        /// Each early return below raises the finished event with IsSuccess false and leaves the
        /// account and the in-progress flag untouched.
        /// </summary>
        protected override async Task ProceedUpdateWithParams([NotNull] BaseUpdateItem updateParams,
                                                              RequestPriority priority)
        {
            var result = new UserProfileUpdateFinishedEventArgs(false, null);

            if (updateParams == null)
            {
                RaiseUpdateFinished(true, result);
                return;
            }

            var methodName = Caller + ".ProceedUpdateWithParams";

            if (!(updateParams is UserProfileUpdateParams userProfileUpdateParams))
            {
                RaiseUpdateFinished(updateParams.RaiseEvents, result);
                return;
            }

            var accountId = AuthManager.User.Id;

            if (string.IsNullOrEmpty(accountId))
            {
                RaiseUpdateFinished(updateParams.RaiseEvents, result);
                return;
            }

            // Atomically sets the flag and reads its old value. A 1 means another run is in
            // progress, so this call reports failure instead of fetching at the same time. Only
            // the finally block below clears the flag.
            if (1 == Interlocked.Exchange(ref _updateInProgress, 1))
            {
                RaiseUpdateFinished(updateParams.RaiseEvents, result);
                return;
            }

            Logger.Debug(methodName + "(" + accountId + ")", "Start Update");

            RaiseUpdateStarted(updateParams.RaiseEvents, new UserProfileUpdateStartedEventArgs());

            try
            {
                UserProfileModel response = await ProfileService.GetUserProfile(accountId, RequestPriority.UserInitiated).ConfigureAwait(false);

                if (response != null)
                {
                    // Runs before the user info is copied because it may push local preferences to
                    // the server and overwrite the response's currency, measurement and
                    // last-update values with the local ones. The copy below then keeps them.
                    await SynchronizeUserPreferences(AuthManager.User, response).ConfigureAwait(false);

                    if (AuthManager.User.UserProfile == null)
                    {
                        AuthManager.User.UserProfile = new UserProfileModel();
                    }

                    AuthManager.User.UserProfile.UserInfo           = response.UserInfo;
                    AuthManager.User.Username = response.UserInfo.UserName;
                    // UpdateStatistics swallows its own errors, so a null here leaves the previous
                    // statistics in place and does not fail the profile update.
                    UserStatisticsEntity result2 = await UpdateStatistics().ConfigureAwait(false);
                    if (result2 != null)
                    {
                        AuthManager.User.UserStatistics = result2;
                    }
                    result.IsSuccess = true;
                }

                Logger.Info(methodName, "Successfully Updated");
            }
            catch (Exception e)
            {
                // The exception is reported with its own event args and rethrown. The finally
                // block still records the failure, saves the account and clears the flag.
                Logger.Error(methodName + "(" + accountId + ")", e.Message, e);

                var errorData = new OrderUpdateFinishedEventArgs(false, accountId, e);
                RaiseUpdateFinished(updateParams.RaiseEvents, errorData);

                throw;
            }
            finally
            {
                // On failure the date is set one interval in the past and the fail count goes up
                // by one. This sends the next GetUpdateParams into its reset branch instead of an
                // immediate refetch.
                AuthManager.User.UpdateDateUtc = result.IsSuccess
                    ? DateTime.UtcNow
                    : DateTime.UtcNow.Add(-GlobalConstants.Update.UserProfileUpdateInterval);
                AuthManager.User.FailUpdateCount = result.IsSuccess ? 0 : AuthManager.User.FailUpdateCount + 1;
                AuthManager.User.UpdateResult    = result.IsSuccess ? UpdateResult.Success : UpdateResult.Fail;

                AccountStorage.Save(AuthManager.User, GlobalConstants.Application.AccountStorageId);

                RaiseUpdateFinished(updateParams.RaiseEvents, result);
                // Cleared last, after the account is saved and listeners are told, so another
                // ProceedUpdateWithParams call cannot start fetching while this one is still
                // writing the account.
                Interlocked.Exchange(ref _updateInProgress, 0);
            }
        }

        /// <summary>
        /// Returns null when the service returns null or throws. Only the two approved-photo fields
        /// are copied into a new entity.
        /// </summary>
        [ItemCanBeNull]
        private async Task<UserStatisticsEntity> UpdateStatistics()
        {
            UserStatisticsEntity result = null;
            try
            {
                if (await ProfileService.GetUserStatistics(RequestPriority.UserInitiated).ConfigureAwait(false) is
                    { } r2)
                {
                    result = new UserStatisticsEntity
                    {
                        HasApprovedAirlineReviewPhotos = r2.HasApprovedAirlineReviewPhotos,
                        LastApprovedPhotoDatePosted    = r2.LastApprovedPhotoDatePosted
                    };
                }
            }
            catch (Exception e)
            {
                Logger.Error(Caller + ".UpdateStatistics()", e.Message, e.InnerException);
                result = null;
            }

            return result;
        }

        /// <summary>
        /// Returns without action when either side lacks user info or the preferences already
        /// match. Otherwise it pushes only when the local info has the later LastUpdate, and a
        /// newer remote value is taken over by the caller's copy. Currency ids count as equal when
        /// they are equal strings or both null or empty, so null against empty is in sync.
        /// </summary>
        private async Task SynchronizeUserPreferences([CanBeNull] Account        localAccount,
                                                      [CanBeNull] UserProfileModel remoteAccount)
        {
            UserPersonModel loginfo  = localAccount?.UserProfile?.UserInfo;
            UserPersonModel rloginfo = remoteAccount?.UserInfo;

            if (loginfo == null || rloginfo == null)
            {
                return;
            }

            bool isSync = (string.IsNullOrEmpty(loginfo.CurrencyId) && string.IsNullOrEmpty(rloginfo.CurrencyId) ||
                           string.Equals(loginfo.CurrencyId, rloginfo.CurrencyId)) &&
                          loginfo.IsMetricMeasurement == rloginfo.IsMetricMeasurement;

            if (isSync)
            {
                // no need to syncronize
                return;
            }

            bool isLocalLoginInfoUpdatedLater = loginfo.LastUpdate > rloginfo.LastUpdate;

            if (isLocalLoginInfoUpdatedLater)
            {
                await UpdateRemoteSettings(loginfo, rloginfo).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// The finally block copies the local values into the remote model even when the service
        /// call fails. The account therefore ends up with the local preferences either way, and the
        /// failure is only logged.
        /// </summary>
        private async Task UpdateRemoteSettings([NotNull] UserPersonModel localAccount,
                                                [NotNull] UserPersonModel remoteAccount)
        {
            try
            {
                var userPreferences = new ChangePreferencesRequest
                {
                    CurrencyId           = localAccount.CurrencyId,
                    IsMetricMeasurement = localAccount.IsMetricMeasurement
                };

                await PreferencesService.UserPreferences(userPreferences).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                Logger.Error(Caller + ".UpdateRemoteSettings", e.Message, e);
            }
            finally
            {
                remoteAccount.CurrencyId           = localAccount.CurrencyId;
                remoteAccount.IsMetricMeasurement = localAccount.IsMetricMeasurement;
                remoteAccount.LastUpdate           = localAccount.LastUpdate;
            }
        }

        #region Fields

        private int                         _updateInProgress;
        private IAccountStorage             _accountStorage;
        private IPreferencesService         _preferencesService;
        private IUserProfileService         _profileService;
        private IAuthenticationManager      _authManager;

        #endregion
    }
}
