/*
 * Keeps the app's sign-in state, backed by account storage. There is either a stored signed-in
 * account or a stored subscriber record, and RefreshOnboardingStatus turns what is stored into
 * OnboardingStatus. Startup (InitUser) or an onboarding deep link (InitUserFromSubscriber) fetches
 * a subscriber from the auth service. Register, Login and VerifyLinkingPin save an account and end
 * in LoginFinished. Logout deletes the account and falls back to a subscriber, and SilentRelogin
 * renews tokens one caller at a time. The cached _user and _subscriber, the shared cancellation
 * source and the deep-link flag tie these flows together, and status must be refreshed after each
 * storage change before the User and Subscriber getters return data.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.AccountStorage.Contracts;
using Dormevel.Mobile.Core.AL.Device.Contracts;
using Dormevel.Mobile.Core.AL.Device.Enums;
using Dormevel.Mobile.Core.AL.InternetReachability.Contracts;
using Dormevel.Mobile.Core.AL.Services;
using Dormevel.Mobile.Core.AL.Settings.Managers;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.AL.ViewModels.Screens;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.BL.Auth.Models;
using Dormevel.Mobile.Core.BL.Data;
using Dormevel.Mobile.Core.BL.Data.Extensions;
using Dormevel.Mobile.Core.BL.Data.Managers;
using Dormevel.Mobile.Core.BL.Data.Models;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Core.BL.Notifications;
using Dormevel.Mobile.Core.BL.Updater.Updaters.EventArgs;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Core.SL.Exceptions.Auth;
using Dormevel.Mobile.Core.SL.Services.Contracts;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils;
using Dormevel.Mobile.Core.Utils.Analytics;
using Dormevel.Mobile.Core.Utils.Dialogs;
using Dormevel.Mobile.Core.Utils.WebClient;
using BRIRIBEX.Web.ApiMessaging.Messages;
using BRIRIBEX.Web.Models.Users;
using BRIRIBEX.Web.ApiMessaging;

namespace Dormevel.Mobile.Core.BL.Auth
{
    /// <summary>
    /// Also listens on the event hub for finished profile updates, so the cached account can be
    /// reloaded from storage.
    /// </summary>
    public sealed class AuthenticationManager: BaseManager, IAuthenticationManager, ISubscriber<UserProfileUpdateFinishedEventArgs>
    {
        private const string _caller = nameof(AuthenticationManager);

        private readonly IAuthService _authService;
        private readonly IAccountStorage _accountStorage;
        private readonly IAuthenticationProviderFactory _authProviderFactory;
        private readonly IUserDataSetter _userDataSetter;
        private readonly IAnalyticsUserPropertiesManager _analyticsUserProperties;
        private readonly IAppState _appState;
        private readonly INotificationSubscriber _notificationSubscriber;
        private readonly IConnectionCheckUtil _reachability;

        /// <summary>
        /// Replaced by each Register and Login after the previous source is cancelled, so an older
        /// Register still in flight sees its token cancelled and stops before it saves an account.
        /// </summary>
        private CancellationTokenSource _cts;
        /// <summary>
        /// One slot, so only one silent relogin talks to the API at a time.
        /// </summary>
        private SemaphoreSlim _refreshTokenSemaphore;

        /// <summary>
        /// Raised only while InitUserFromSubscriber is fetching a deep-linked subscriber.
        /// GetFirstLaunchSubscriber checks it so that it does not request a second subscriber.
        /// </summary>
        private bool _deepLinkOnboarding;
        /// <summary>
        /// Cached stored account. The User getter fills it lazily, SaveUserAccount and HandleEvent
        /// overwrite it, and Logout clears it.
        /// </summary>
        private Account _user;
        /// <summary>
        /// Cached stored subscriber. RefreshOnboardingStatus reloads it from storage whenever a
        /// subscriber record exists.
        /// </summary>
        private SubscriberModel _subscriber;

        protected override string Caller => _caller;

        /// <summary>
        /// Written only by RefreshOnboardingStatus, so it keeps its default value until the first
        /// refresh.
        /// </summary>
        public OnboardingStatus OnboardingStatus { get; private set; }
        public bool IsLoggedIn => OnboardingStatus == OnboardingStatus.SignedIn;
        public Account User
        {
            get
            {
                // Returns null unless the status is SignedIn, even if the cache still holds an
                // account.
                if (!IsLoggedIn)
                    return null;

                return _user ?? (_user = _accountStorage.Get<Account>(GlobalConstants.Application.AccountStorageId));
            }
        }
        public Account WeakSignInAccount => Subscriber?.WeakAccount;
        public bool IsSubscriberStored => _accountStorage.IsAccountStored(GlobalConstants.Application.SubscriberStorageId);
        public SubscriberModel Subscriber
        {
            get
            {
                // Null for any status the IsSubscriber extension rejects, whatever is stored.
                if (!OnboardingStatusExtension.IsSubscriber(OnboardingStatus))
                    return null;

                return _subscriber ?? (_subscriber = _accountStorage.Get<SubscriberModel>(GlobalConstants.Application.SubscriberStorageId));
            }
        }
        /// <summary>
        /// UTC time, set only after a silent relogin whose login and save both succeeded.
        /// </summary>
        public DateTime LastSuccessfulSilentReloginDate { get; private set; }

        public event EventHandler<AuthStatusChangedEventArgs> OnLoggedIn;
        public event EventHandler<UserLogoutEventArgs> OnLoggedOut;
        public event EventHandler<UserLogoutEventArgs> OnBeforeLoggedOut;

        /// <summary>
        /// The semaphore starts with one free slot, and the cancellation source exists before any
        /// Register, Login or Logout runs.
        /// </summary>
        public AuthenticationManager(IAuthService authService, IAccountStorage accountStore, IAuthenticationProviderFactory authProviderFactory, IUserDataSetter userDataSetter, IAnalyticsUserPropertiesManager analyticsUserPropertiesManager, IAppState appState, INotificationSubscriber notificationSubscriber, IConnectionCheckUtil reachability)
        {
            _authService = authService;
            _accountStorage = accountStore;
            _authProviderFactory = authProviderFactory;
            _userDataSetter = userDataSetter;
            InitNewTokenSource();
            _refreshTokenSemaphore = new SemaphoreSlim(1);
            _analyticsUserProperties = analyticsUserPropertiesManager;
            _appState = appState;
            _notificationSubscriber = notificationSubscriber;
            _reachability = reachability;

            EventHub.Subscribe<UserProfileUpdateFinishedEventArgs>(this);
        }

        public async Task InitUser()
        {
            RefreshOnboardingStatus();

            Logger.Info(_caller, $"Init user. Current onboarding status is: {OnboardingStatus}");

            // A fresh install has no status yet, so a subscriber is requested first and the status
            // re-read. OnLoggedIn fires only if that produced an initiated status.
            if (OnboardingStatus.IsNotInitiated())
            {
                await GetFirstLaunchSubscriber();

                RefreshOnboardingStatus();

                if (!OnboardingStatus.IsNotInitiated())
                    OnLoggedIn?.Invoke(this, new AuthStatusChangedEventArgs(OnboardingStatus));

                Logger.Info(_caller, $"Init user. OnboardingStatus after retreiving first app launch subscriber: {OnboardingStatus}");
            }
            else
            {
                OnLoggedIn?.Invoke(this, new AuthStatusChangedEventArgs(OnboardingStatus));
            }

            // Push registration and analytics run on both branches, after the status is final.
            RegisterForPushes();
            SetAnalyticsUserProperties();
        }

        public async Task InitUserFromSubscriber(string cookieGuid)
        {
            if (string.IsNullOrEmpty(cookieGuid))
            {
                Logger.Info(_caller, "Init User From Subscriber. Operation stopped. Empty cookie.");
                return;
            }

            // A signed-in account or a subscriber with a full profile is never replaced by a
            // deep-linked subscriber.
            if (OnboardingStatus == OnboardingStatus.SignedIn
                || OnboardingStatus == OnboardingStatus.SubscriberFullProfile)
            {
                Logger.Info(_caller, $"Init User From Subscriber. Operation stopped. Current onboarding status is: {OnboardingStatus}");
                return;
            }

            Logger.Info(_caller, $"Init User From Subscriber. Deep link detected. CookieGuid: {(cookieGuid ?? string.Empty)}");

            // Raised before the request. A GetFirstLaunchSubscriber still inside its 1 s delay
            // then returns without fetching on its own.
            _deepLinkOnboarding = true;

            try
            {
                await GetSubscriber(cookieGuid);
            }
            catch (Exception ex)
            {
                Logger.Error(_caller, ex.Message, ex);
            }
            finally
            {
                _deepLinkOnboarding = false;

                RefreshOnboardingStatus();

                if (!OnboardingStatus.IsNotInitiated())
                    OnLoggedIn?.Invoke(this, new AuthStatusChangedEventArgs(OnboardingStatus));

                RegisterForPushes();
                SetAnalyticsUserProperties();

                Logger.Info(_caller, $"Init User From Subscriber. Deep linked user retrieving finished. Status: {OnboardingStatus}");
            }
        }

        /// <summary>
        /// Signed in gives the account id and SignInLess gives an empty string. Subscriber statuses
        /// give the native subscriber id, and any other status gives an empty string. Push topics
        /// and the log user id both use this value.
        /// </summary>
        public string GetUserId()
        {
            if (OnboardingStatus == OnboardingStatus.SignedIn)
                return User?.Id;

            if (OnboardingStatus == OnboardingStatus.SignInLess)
                return string.Empty;

            if (OnboardingStatus.IsSubscriber())
                return Subscriber?.NativeSubscriberID;

            return string.Empty;
        }

        public Task Register(string username, string firstName, string lastName, string password)
        {
            // Runs on the thread pool. The old token source is cancelled before the new one is
            // made, so an earlier Register or Login racing this one is told to stop.
            return Task.Run(async () =>
            {
                CancelConcurrentTasks();

                Logger.Info(nameof(AuthenticationManager) + "." + nameof(Register) + "()",
                    "Going to register user");

                var registerRequest = new RegisterRequest
                {
                    Username = username,
                    FirstName = firstName,
                    LastName = lastName,
                    Password = password
                };

                var authUser = new AuthenticationUserModel()
                {
                    AuthType = AuthenticationMethodType.Custom,
                    SocialNetwork = AuthenticationSocialNetwork.Undefined,
                    Password = registerRequest.Password
                };

                InitNewTokenSource();

                var cancellationToken = _cts.Token;

                try
                {
                    // Copies the stored subscriber's native id and cookie into the request, so the
                    // new account can be tied to that subscriber.
                    LinkSubscriber(ref registerRequest);

                    Logger.Debug(nameof(AuthenticationManager) + "." + nameof(Register) + "()",
                                     "Sending register request to the API");

                    // Checked before the API call and again before saving. A later Register or
                    // Login that cancelled this token keeps this call from overwriting its
                    // account. The resulting OperationCanceledException is logged and rethrown by
                    // the last catch.
                    cancellationToken.ThrowIfCancellationRequested();

                    var response = await _authService.Register(registerRequest, RequestPriority.UserInitiated);

                    Logger.Debug(nameof(AuthenticationManager) + "." + nameof(Register) + "()",
                                 "Save user account");

                    cancellationToken.ThrowIfCancellationRequested();

                    SaveUserAccount(authUser, response);

                    LoginFinished();
                }
                catch (DormevelUsernameDuplicateException e)
                {
                    Logger.Error(nameof(AuthenticationManager) + "." + nameof(Register) + "()",
                                     e.Message);

                    throw;
                }
                catch (DormevelEmailDuplicateException e)
                {
                    // The exception message is used as a format string with the username filled
                    // in.
                    Logger.Error(nameof(AuthenticationManager) + "." + nameof(Register) + "()",
                                 string.Format(e.Message, registerRequest.Username));

                    throw;
                }
                catch (Exception e)
                {
                    Logger.Error(nameof(AuthenticationManager) + "." + nameof(Register) + "()",
                                 e.Message,
                                 e);
                    throw;
                }
            });
        }

        public async Task Login(IAuthenticationUserModel authUserModel)
        {
            var caller = nameof(AuthenticationManager) + "." + nameof(Login) + "()";

            Logger.Debug(caller, "Going to login");

            CancelConcurrentTasks();
            InitNewTokenSource();

            try
            {
                // A social sign-in first goes through its provider, which returns the model to
                // send. That model should carry the provider's token.
                if (authUserModel.AuthType != AuthenticationMethodType.Custom)
                {
                    Logger.Info(caller, $"Social login via provider");

                    authUserModel = await SocialLogin(authUserModel);
                }

                // A non-custom login whose provider returned no token means the user picked no
                // account, so it fails before any API call.
                if (string.IsNullOrEmpty(authUserModel.SocialToken) && authUserModel.AuthType != AuthenticationMethodType.Custom)
                    throw new DormevelNoAccountSelected(AppStrings.NoAccountSelected);

                LinkSubscriber(authUserModel);

                // Native Apple logins are sent as user-initiated with no retry. Every other method
                // is sent at low priority with retries.
                var isAppleNativeLogin = authUserModel.AuthType == AuthenticationMethodType.Social
                    && (authUserModel.SocialNetwork == AuthenticationSocialNetwork.Apple
                    || authUserModel.SocialNetwork == AuthenticationSocialNetwork.AppleCustom);

                var loginRequestPriority = isAppleNativeLogin ? RequestPriority.UserInitiated : RequestPriority.Low;

                // ConfigureAwait(false) means saving, LoginFinished and its OnLoggedIn handlers
                // may run off the calling thread.
                var response = await _authService.Login(authUserModel, loginRequestPriority, retryOnError: !isAppleNativeLogin).ConfigureAwait(false);

                Logger.Debug(caller, "Save user account");

                SaveUserAccount(authUserModel, response);

                LoginFinished();

            }
            catch (DormevelLinkAccountException e)
            {
                Logger.Warning(caller, e.Message, e);

                authUserModel.Username = e.UserEmailToLink;
                ShouldLinkAccount(authUserModel);

                throw;
            }
            catch (Exception e)
            {
                Logger.Error(caller, e.Message, e.InnerException);

                throw;
            }
        }

        public async Task Logout()
        {
            var caller = nameof(AuthenticationManager) + "." + nameof(Logout) + "()";

            Logger.Info(caller, "Going to log out");

            // Nothing happens when no one is signed in, and neither logout event fires.
            if (!IsLoggedIn)
                return;

            // The token and a copy of the profile info are captured before the account is deleted,
            // so both logout events can carry them.
            var authToken = User.AuthToken;
            var user = User.UserProfile?.UserInfo?.Copy();

            try
            {
                var cancellationToken = GetCancellationToken();

                // Social accounts are also signed out of their provider if the factory returns
                // one.
                if (User.AuthType != AuthenticationMethodType.Custom)
                {
                    Logger.Info(caller, $"Logout via social provider");

                    var provider = _authProviderFactory.GetProvider(User);

                    provider?.Logout();
                }

                OnBeforeLoggedOut?.Invoke(this, new UserLogoutEventArgs(user, authToken));

                Logger.Debug(caller, "Clear user's auth data...");

                // If a Register or Login cancelled the source after the token was read, the stored
                // account is left in place. The finally block still raises OnLoggedOut.
                if (cancellationToken.IsCancellationRequested)
                    return;

                // Read while the status is still SignedIn, so this is the account id. It is used
                // for the topic unsubscribe and the weak-account lookup.
                var userId = GetUserId();
                // Kept because _user is nulled next, and SaveSubscriberOfUser needs the signed-out
                // account.
                var currentUser = _user;

                _accountStorage.Delete(_user, GlobalConstants.Application.AccountStorageId);
                _user = null;
                _notificationSubscriber.UnsubscribeUserFromTopic(userId);
                RefreshOnboardingStatus();
                // With no subscriber left in storage, the server is asked for one tied to the old
                // account id, and the status is refreshed again if one arrives.
                if (Subscriber == null)
                {
                    await GetSubscriberForWeakAccount(userId).ConfigureAwait(false);
                    RefreshOnboardingStatus();
                }

                // Records the signed-out account's email, name and sign-in method on the cached
                // subscriber, then pushes analytics and push registration for the new status.
                SaveSubscriberOfUser(currentUser);
                SetAnalyticsUserProperties();
                RegisterForPushes();
            }
            catch (Exception e)
            {
                Logger.Error(caller, e.Message, e);
            }
            finally
            {
                // Raised even when clearing failed or was cancelled, so listeners always hear
                // about a logout that got past the IsLoggedIn check.
                OnLoggedOut?.Invoke(this, new UserLogoutEventArgs(user, authToken));
            }

            Logger.Debug(caller, "Ended");
        }

        public Task SilentRelogin(RequestPriority priority)
        {
            // Reads the cache field rather than User. It throws synchronously, before any task
            // starts, if no account has been cached yet by User, a save or HandleEvent.
            if (_user == null)
                throw new DormevelNotAuthorizedException("User record is empty. SilentRelogin refresh failed");

            return Task.Run(async () =>
            {
                // The count is read before waiting. A zero means another relogin held the slot, so
                // this caller waits for it, releases and returns without logging in again. For
                // example, A takes the slot (1 to 0), B reads 0 and waits, A releases, and B takes
                // the slot, sees 0, releases and returns.
                var cnt = _refreshTokenSemaphore.CurrentCount;
                await _refreshTokenSemaphore.WaitAsync().ConfigureAwait(false);

                if (cnt == 0)
                {
                    _refreshTokenSemaphore.Release();
                    return;
                }

                try
                {
                    // Token refresh errors fall into the catches below. A type not caught
                    // specifically reaches the last catch and ends in Logout.
                    await RefreshSocialToken();

                    Logger.Info(nameof(AuthenticationManager) + "." + nameof(SilentRelogin) + "()",
                                "Sign in user on API");

                    // The cached account's stored credentials and social token are sent again, and
                    // the response replaces its tokens.
                    var response = await _authService.Login(_user, priority);

                    Logger.Info(nameof(AuthenticationManager) + "." + nameof(SilentRelogin) + "()",
                                "Save user account");

                    SaveUserAccount(_user, response);

                    LastSuccessfulSilentReloginDate = DateTime.UtcNow;
                }
                catch (NetworkException e)
                {
                    Logger.Error(nameof(AuthenticationManager) + "." + nameof(SilentRelogin) + "()",
                                 e.Message);
                }
                catch (OperationCanceledException e)
                {
                    Logger.Error(nameof(AuthenticationManager) + "." + nameof(SilentRelogin) + "()",
                                 e.Message);
                }
                catch (InvalidOperationException e)
                {
                    Logger.Error(nameof(AuthenticationManager) + "." + nameof(SilentRelogin) + "()",
                                 e.Message);
                }
                catch (Exception e)
                {
                    Logger.Error(nameof(AuthenticationManager) + "." + nameof(SilentRelogin) + "()",
                                 e.Message,
                                 e);

                    try
                    {
                        await Logout();
                    }
                    catch (Exception ee)
                    {
                        Logger.Error(nameof(AuthenticationManager) + "." + nameof(SilentRelogin) + "()",
                                     ee.Message,
                                     ee);
                    }
                }
                finally
                {
                    // Released on every path, so a failed relogin never blocks later ones.
                    _refreshTokenSemaphore.Release();
                }
            });

        }

        /// <summary>
        /// The linking screen calls this once the user enters the emailed pin. The response is
        /// saved with the original sign-in model's credentials and ends like a normal login.
        /// </summary>
        public async Task VerifyLinkingPin(IAuthenticationUserModel authenticatedUser, string email, string pin)
        {
            Logger.Info(nameof(VerifyLinkingPin), "Start");

            var verificationPin = new VerificationPinModel()
            {
                Email = email,
                Pin = pin
            };

            var response = await _authService.VerifyLinkingPin(verificationPin, RequestPriority.UserInitiated);

            Logger.Info(nameof(VerifyLinkingPin), "Pin verified");

            SaveUserAccount(authenticatedUser, response);

            LoginFinished();
        }

        /// <summary>
        /// Asks the service to start a password reset for the email. Service errors surface through
        /// the returned task.
        /// </summary>
        public Task ResetPasswordRequest(string email)
        {
            Logger.Info(nameof(ResetPasswordRequest), "Start");

            return _authService.ResetPasswordRequest(email, RequestPriority.UserInitiated);
        }

        /// <summary>
        /// Only checks the pin against the email. Nothing is stored locally.
        /// </summary>
        public Task ResetPasswordCheckPin(string email, string pin)
        {
            var request = new CheckPinRequest()
            {
                Pin = pin,
                Email = email
            };

            Logger.Debug(nameof(AuthenticationManager) + ".ResetPasswrodCheckPin()",
                         "Going to check user's reset password pin");

            return _authService.ResetPasswordCheckPin(request, RequestPriority.UserInitiated);
        }

        /// <summary>
        /// After the server accepts the new password, the user is signed in with custom auth, the
        /// email as username and the new password. Login errors propagate to the caller.
        /// </summary>
        public async Task ResetPassword(string email, string newPassword, string newPasswordConfirm, string pin)
        {
            var request = new ResetPasswordModel()
            {
                Email = email,
                NewPassword = newPassword,
                NewPasswordConfirm = newPasswordConfirm,
                Pin = pin
            };

            Logger.Debug(nameof(AuthenticationManager) + "." + nameof(ResetPassword) + "()",
                         "Going to send request with new password to change");

            await _authService.ResetPassword(request, RequestPriority.UserInitiated);

            Logger.Debug(nameof(AuthenticationManager) + "." + nameof(ResetPassword) + "()",
                         "Password was reseted. Log user in with new password");

            await Login(new AuthenticationUserModel()
            {
                AuthType = AuthenticationMethodType.Custom,
                SocialNetwork = AuthenticationSocialNetwork.Undefined,
                Username = email,
                Password = newPassword,
                SocialToken = string.Empty
            });
        }

        /// <summary>
        /// The factory picks the provider from the model's sign-in data, and that provider's login
        /// supplies the model used for the API call.
        /// </summary>
        private Task<IAuthenticationUserModel> SocialLogin(IAuthenticationUserModel authUserModel)
        {
            var authProvider = _authProviderFactory.GetProvider(authUserModel);

            return authProvider.Login(authUserModel);
        }

        /// <summary>
        /// Only social accounts on GoogleV2, Apple or AppleCustom get a fresh provider token. All
        /// others keep their stored token unchanged.
        /// </summary>
        private async Task RefreshSocialToken()
        {
            if (_user == null)
                throw new DormevelNotAuthorizedException("User record is empty. Social token refresh failed");

            if (!CanUpdateSocialToken(_user))
                return;

            var authProvider = _authProviderFactory.GetProvider(_user);
            string token = await authProvider.RefreshToken(_user);

            // Apple providers may return no token. For them an empty token is stored instead of
            // failing.
            if (string.IsNullOrEmpty(token) && !IsThisProviderWithItsOwnSpecialAuthFlow(_user.SocialNetwork))
                throw new DormevelNotAuthorizedException("Token is empty. Social token refresh failed");

            _user.SocialToken = token;
        }

        /// <summary>
        /// Reuses the cached Account instance, so fields not set here, such as the profile, survive
        /// a relogin. Saving under the account storage id is what later makes
        /// RefreshOnboardingStatus report SignedIn.
        /// </summary>
        private void SaveUserAccount(IAuthenticationUserModel authenticatedUser, SignInResponse signInResponse)
        {
            if (_user == null)
                _user = new Account();

            _user.Id = signInResponse.UserId;
            _user.Username = signInResponse.Username;
            _user.AuthToken = signInResponse.AuthToken;
            _user.RefreshToken = signInResponse.RefreshToken;
            _user.Password = authenticatedUser.Password;
            _user.AuthType = authenticatedUser.AuthType;
            _user.SocialNetwork = authenticatedUser.SocialNetwork;
            _user.SocialToken = authenticatedUser.SocialToken;

            _accountStorage.Save(_user, GlobalConstants.Application.AccountStorageId);
        }

        /// <summary>
        /// Does nothing without an account or a cached subscriber. It works on the _subscriber
        /// field, which the refresh just before this call in Logout has reloaded from storage.
        /// </summary>
        private void SaveSubscriberOfUser(Account user)
        {
            if (user == null)
                return;

            var subscriber = _subscriber;

            if (subscriber == null)
                return;

            // A subscriber without weak sign-in data gets a new model attached before it is filled
            // in.
            var subscriberWeakSignIn = subscriber.WeakSignInModel;

            if (subscriberWeakSignIn == null)
            {
                subscriberWeakSignIn = new SubscriberWeakSignInModel();
                subscriber.WeakSignInModel = subscriberWeakSignIn;
            }

            // The profile comes with the updates that follow a sign-in; one signed out before it came still has the username it signed in with.
            subscriberWeakSignIn.Email = user.UserProfile?.UserInfo?.UserName ?? user.Username;
            subscriberWeakSignIn.Name = user.UserProfile?.UserInfo?.FirstName;


            // Auth types other than Social and Custom leave any earlier social network list in
            // place.
            switch (user.AuthType)
            {
                case AuthenticationMethodType.Social:
                    subscriberWeakSignIn.SocialNetworks = new[] { user.SocialNetwork };
                    break;

                case AuthenticationMethodType.Custom:
                    subscriberWeakSignIn.SocialNetworks = Array.Empty<AuthenticationSocialNetwork>();
                    break;
            }

            // The subscriber takes the account id and the same email the weak sign-in model got,
            // then is persisted.
            subscriber.UserID = user.Id;
            subscriber.Email = subscriberWeakSignIn.Email;

            SaveSubscriber(subscriber);
        }

        private void ShouldLinkAccount(IAuthenticationUserModel authUserModel)
        {
            // The cast yields null for any other implementation of the interface. The linking
            // screen is limited to three pin attempts.
            var eventArgs = new AccountLinkingEventArgs
            {
                AuthUserModel = authUserModel as AuthenticationUserModel,
                Email = authUserModel.Username,
                MaxTriesNumber = 3
            };
            // The navigation service is resolved from the container at call time, not injected.
            var navigationService = App.IoCContainer.Resolve<ICoreNavigationService>();
            navigationService.NavigateTo(new SingleScreen(typeof(AuthLinkScreenViewModel), new AccountLinkingNavigationParameter(eventArgs)));

            Logger.Info(nameof(ShouldLinkAccount), "Navigate to AuthLinkScreenViewModel");
        }

        private void CancelConcurrentTasks()
        {
            // Does nothing when there is no source yet.
            if (_cts == null)
                return;

            Logger.Debug(_caller, $"{nameof(CancelConcurrentTasks)}");

            // Passing true makes an exception from a registered cancellation callback propagate
            // out of this call at once. The source is left cancelled, and callers replace it
            // afterwards.
            _cts.Cancel(true);
        }

        private void InitNewTokenSource()
        {
            _cts = new CancellationTokenSource();
        }

        /// <summary>
        /// Creates a source only when none exists. An already-cancelled source is returned as is.
        /// </summary>
        private CancellationToken GetCancellationToken()
        {
            if (_cts == null)
                InitNewTokenSource();

            return _cts.Token;
        }

        private void AddUserIdToLogs()
        {
            _userDataSetter.SetUserId(GetUserId());
        }

        private void SetAnalyticsUserProperties()
        {
            // Analytics properties are published only while the app is in the foreground. The log
            // user id is updated in every state.
            if (_appState.ApplicationState == ApplicationState.Foreground)
            {
                _analyticsUserProperties.PublishOnboardingStatus(this);
                _analyticsUserProperties.PublishSignInMethod(this);
            }

            AddUserIdToLogs();
        }

        private void LoginFinished()
        {
            // Drops the push topic of the stored subscriber's native id before the status changes,
            // since RegisterForPushes then subscribes under the new user id.
            UnregisterSubscriberFromPushes();

            // The status is refreshed before OnLoggedIn so handlers see SignedIn.
            RefreshOnboardingStatus();

            OnLoggedIn?.Invoke(this, new AuthStatusChangedEventArgs(OnboardingStatus));

            SetAnalyticsUserProperties();
            RegisterForPushes();
        }

        /// <summary>
        /// Checks are made in order and the first match wins. A stored account gives SignedIn.
        /// Otherwise a stored subscriber gives SubscriberFullProfile if its weak account has an id,
        /// SubscriberWithEmail if it has an email, and Subscriber if it has a native id. Anything
        /// else gives SignInLess. For example, no account and a subscriber with an empty
        /// weak-account id, email "a@b" and native id "n1" gives SubscriberWithEmail.
        /// </summary>
        private void RefreshOnboardingStatus()
        {
            if (_accountStorage.IsAccountStored(GlobalConstants.Application.AccountStorageId))
            {
                OnboardingStatus = OnboardingStatus.SignedIn;
                return;
            }

            if (IsSubscriberStored)
            {
                // Reloaded on each refresh, so the cache matches storage after Save or Delete
                // calls. When an account is stored, _subscriber is left untouched.
                _subscriber = _accountStorage.Get<SubscriberModel>(GlobalConstants.Application.SubscriberStorageId);

                if (_subscriber == null)
                {
                    OnboardingStatus = OnboardingStatus.SignInLess;
                    return;
                }

                var weakAccount = _subscriber.WeakAccount;

                if (!string.IsNullOrEmpty(weakAccount?.Id))
                {
                    OnboardingStatus = OnboardingStatus.SubscriberFullProfile;
                    return;
                }

                if (!string.IsNullOrEmpty(_subscriber.Email))
                {
                    OnboardingStatus = OnboardingStatus.SubscriberWithEmail;
                    return;
                }
                if (!string.IsNullOrEmpty(_subscriber.NativeSubscriberID))
                {
                    OnboardingStatus = OnboardingStatus.Subscriber;
                    return;
                }

                OnboardingStatus = OnboardingStatus.SignInLess;
            }
            else
                OnboardingStatus = OnboardingStatus.SignInLess;
        }

        private async Task GetSubscriber(string cookieGuid = "")
        {
            // An empty cookie asks for a plain new subscriber, and a non-empty one asks for the
            // deep-linked subscriber.
            var subscriber = await _authService.SubscribeNative(cookieGuid, Utils.WebClient.RequestPriority.UserInitiated).ConfigureAwait(false);

            // IsDeepLinked is true exactly when a cookie was passed. A null result is not saved,
            // which keeps any earlier subscriber.
            if (subscriber != null)
                subscriber.IsDeepLinked = !string.IsNullOrEmpty(cookieGuid);

            SaveSubscriber(subscriber);
        }

        private async Task GetFirstLaunchSubscriber()
        {
            Logger.Debug(_caller, "GetFirstLaunchSubscriber. Wait 1s for possible deeplink call");

            // The one-second wait gives a deep link arriving at launch time to raise its flag
            // first.
            await Task.Delay(1000).ConfigureAwait(false);

            if (_deepLinkOnboarding)
            {
                Logger.Debug(_caller, "GetFirstLaunchSubscriber. Operation stopped. Subscriber request via onboarding deep link is already processing.");
                return;
            }

            // Status is checked again because a deep link may have finished during the delay and
            // left the user initiated.
            if (!OnboardingStatus.IsNotInitiated())
            {
                Logger.Debug(_caller, $"GetFirstLaunchSubscriber. Operation stopped. User already initiated. Status: {OnboardingStatus}");
                return;
            }

            await GetSubscriber();
        }

        private async Task GetSubscriberForWeakAccount(string userId)
        {
            // Skipped when there is no account id or the API cannot be reached. The reachability
            // check runs without showing a loader.
            if (string.IsNullOrEmpty(userId))
                return;

            var result = await _reachability.CheckIsApiReachable(LoaderOption.WithoutLoader);

            if (!result)
                return;

            var subscriber = await _authService.SubscribeExistingAccount(userId, Utils.WebClient.RequestPriority.UserInitiated).ConfigureAwait(false);

            if (subscriber != null)
            {
                var prevSubscriber = _accountStorage.Get<SubscriberModel>(GlobalConstants.Application.SubscriberStorageId);

                // The new subscriber keeps the deep-link mark of the one previously stored.
                subscriber.IsDeepLinked = prevSubscriber != null && prevSubscriber.IsDeepLinked;

                SaveSubscriber(subscriber);
            }
        }

        /// <summary>
        /// Ignoring null lets failed or empty fetches leave the stored subscriber as it was.
        /// </summary>
        private void SaveSubscriber(SubscriberModel subscriber)
        {
            if (subscriber == null)
                return;

            _accountStorage.Save(subscriber, GlobalConstants.Application.SubscriberStorageId);
        }

        private void RegisterForPushes()
        {
            // Nothing is registered while push notifications are off in app settings.
            var appSettings = AppSettingsManager.Instance.GetSettings();

            if (!appSettings.IsPushNotification)
                return;

            if (!OnboardingStatus.IsNotInitiated())
            {
                _notificationSubscriber.SubscribeUserOnTopic(GetUserId());
            }
        }

        private void UnregisterSubscriberFromPushes()
        {
            // Reads the subscriber from storage, not the cache.
            var subscriber = _accountStorage.Get<SubscriberModel>(GlobalConstants.Application.SubscriberStorageId);

            if (subscriber != null)
            {
                _notificationSubscriber.UnsubscribeUserFromTopic(subscriber.NativeSubscriberID);
            }
        }

        /// <summary>
        /// Does nothing when no subscriber is stored, so the login is then sent without subscriber
        /// data.
        /// </summary>
        private void LinkSubscriber(IAuthenticationUserModel authUserModel)
        {
            var subscriber = _accountStorage.Get<SubscriberModel>(GlobalConstants.Application.SubscriberStorageId);
            if (subscriber != null)
            {
                authUserModel.NativeSubscriberID = subscriber.NativeSubscriberID;
                authUserModel.SubscriberCookie = subscriber.Cookie;
            }
        }

        /// <summary>
        /// Takes the request by ref, so the assignments reach the caller's variable even if
        /// RegisterRequest is a value type.
        /// </summary>
        private void LinkSubscriber(ref RegisterRequest registerRequest)
        {
            var subscriber = _accountStorage.Get<SubscriberModel>(GlobalConstants.Application.SubscriberStorageId);

            if (subscriber != null)
            {
                registerRequest.NativeSubscriberID = subscriber.NativeSubscriberID;
                registerRequest.SubscriberCookie = subscriber.Cookie;
            }
        }

        /// <summary>
        /// Reloads the cached account only after a successful profile update while signed in.
        /// Logout and SaveSubscriberOfUser then read the current profile.
        /// </summary>
        public void HandleEvent(UserProfileUpdateFinishedEventArgs message)
        {
            if (message != null && message.IsSuccess && IsLoggedIn)
                _user = _accountStorage.Get<Account>(GlobalConstants.Application.AccountStorageId);
        }

        /// <summary>
        /// Only social sign-ins qualify, and of those only GoogleV2, Apple and AppleCustom.
        /// </summary>
        private bool CanUpdateSocialToken(Account user)
        {
            if (user.AuthType != AuthenticationMethodType.Social)
                return false;

            Logger.Info(nameof(CanUpdateSocialToken), $"Social network:{_user.SocialNetwork}");

            return user.SocialNetwork == AuthenticationSocialNetwork.GoogleV2
                   || user.SocialNetwork == AuthenticationSocialNetwork.Apple
                   || user.SocialNetwork == AuthenticationSocialNetwork.AppleCustom;
        }

        /// <summary>
        /// The two Apple networks are the only ones allowed to return an empty token on refresh.
        /// </summary>
        private bool IsThisProviderWithItsOwnSpecialAuthFlow(AuthenticationSocialNetwork socialNetwork)
        {
            return(
                socialNetwork == AuthenticationSocialNetwork.Apple
                || socialNetwork == AuthenticationSocialNetwork.AppleCustom);
        }
    }
}
