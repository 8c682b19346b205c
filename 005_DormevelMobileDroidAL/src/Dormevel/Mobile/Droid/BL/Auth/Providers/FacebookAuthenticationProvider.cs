/*
 * Signs in with Facebook and then reads the user's email with a Graph "me" request. The provider
 * registers itself with the SDK's shared LoginManager as the login callback and passes itself as
 * the Graph callback. Login either reuses the current access token or opens the native login
 * window. OnSuccess, OnCancel, OnError and OnCompleted then route the outcome through RaiseLogin
 * to the OnLoggedIn event, where a one-shot handler completes the task that Login returned.
 * RefreshToken wraps the SDK's refresh callback in a TaskCompletionSource.
 */
using System;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.OS;
using Xamarin.Facebook;
using Xamarin.Facebook.Login;
using Java.Lang;
using Org.Json;

using BRIRIBEX.Web.ApiMessaging.Messages;

using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.SL.Exceptions.Auth;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Droid.AL.Navigation.Contracts;

namespace Dormevel.Mobile.Droid.BL.Auth.Providers
{
    public class FacebookAuthenticationProvider : Java.Lang.Object, IAuthenticationProvider, IFacebookCallback, GraphRequest.IGraphJSONObjectCallback
    {
        private const string Caller = "FacebookAuthenticationProvider";

        private readonly ILogger _logger;
        private readonly IFragmentsStackManager _fragmentStackManager;
        private readonly string[] _permissions = { "public_profile", "email" }; //  читать о разрешениях можно тут: https://developers.facebook.com/docs/facebook-login/permissions#rejected
        private readonly ICallbackManager _callbackManager;

        /// <summary>
        /// This is the model passed to Login. The callbacks fill its token and username in place,
        /// and the same instance is the login result.
        /// </summary>
        private IAuthenticationUserModel _currentUserModel;

        /// <summary>
        /// A non-null value means a login is pending, and Login refuses to start another.
        /// </summary>
        private Action<IAuthenticationUserModel, bool?> _loginResultHandler;
        public event Action<IAuthenticationUserModel, bool?> OnLoggedIn;

        public AuthenticationMethodType AuthType => AuthenticationMethodType.Social;

        public AuthenticationSocialNetwork SocialNetwork => AuthenticationSocialNetwork.Facebook;

        public FacebookAuthenticationProvider(ILogger logger, IFragmentsStackManager fragmentStackManager)
        {
            _logger = logger;
            _fragmentStackManager = fragmentStackManager;

            _callbackManager = CallbackManagerFactory.Create();
            LoginManager.Instance.SetDefaultAudience(DefaultAudience.OnlyMe);
            // Every login outcome reaches this instance through _callbackManager, which only
            // delivers once OnActivityResult forwards the activity results.
            LoginManager.Instance.RegisterCallback(_callbackManager, this);
            FacebookSdk.AddLoggingBehavior(LoggingBehavior.Requests);
        }

        public Task<IAuthenticationUserModel> Login(IAuthenticationUserModel authUserModel)
        {
            // A second Login while one is pending fails at once instead of replacing the pending
            // handler.
            if (_loginResultHandler != null)
                throw new OperationCanceledException("Auth provider already in progress.");

            _logger.Debug(Caller, "Login");

            var tsc = new TaskCompletionSource<IAuthenticationUserModel>();

            _currentUserModel = authUserModel;

            // The token is read before any window opens. If it is non-null, the native login is
            // skipped and only the email is fetched.
            var currentAccessToken = AccessToken.CurrentAccessToken;

            // The handler is set before the login window opens or LoadUserData starts, so a response
            // that arrives at once still finds its subscriber.
            _loginResultHandler = (model, cancelled) =>
            {
                // Inside the lambda, the field still holds this handler, so unsubscribing must
                // come before nulling it; otherwise the -= would remove nothing.
                OnLoggedIn -= _loginResultHandler;
                _loginResultHandler = null;

                // A null cancelled flag counts as not cancelled, so the task completes with the
                // model.
                if (cancelled.HasValue && cancelled.Value)
                    tsc.SetException(new DormevelSocialAuthCanceledException());
                else
                    tsc.SetResult(model);
            };

            OnLoggedIn += _loginResultHandler;

            if (currentAccessToken == null)
            {
                _logger.Debug(Caller, "access token not found, open native facebook authorization window");
                // The current activity is used only to get onto the UI thread, because the login
                // window must be opened there.
                var currentActivity = ((App)(Application.Context)).CurrentActivity;
                currentActivity.RunOnUiThread(
                    () =>
                    {
                        LoginManager.Instance.LogInWithReadPermissions(_fragmentStackManager.GetCurrentTopFragment(), _permissions);
                    });
            }
            else
            {
                _currentUserModel.SocialToken = currentAccessToken.Token; // как расшифровать строку: https://developers.facebook.com/support/search/?query=token
                LoadUserData(); // load additional data
            }

            return tsc.Task;
        }

        public void Logout()
        {
            LoginManager.Instance.LogOut();
        }

        public void OnCancel()
        {
            _logger.Info(Caller, "facebook native login - canceled");
            // The pending Login task then faults with DormevelSocialAuthCanceledException.
            RaiseLogin(null, cancelled: true);
        }

        public void OnError(FacebookException exception)
        {
            _logger.Error(Caller, "facebook native login - error", exception);
            // An SDK error is not treated as a cancellation, so the pending Login task completes
            // with a null model rather than faulting.
            RaiseLogin(null, cancelled: false);
        }

        public void OnSuccess(Java.Lang.Object result)
        {
            _logger.Info(Caller, "facebook native login - success");

            var loginResult = result as LoginResult;
            // If the result is not a LoginResult, the model keeps whatever token it already had.
            _currentUserModel.SocialToken = loginResult == null ? _currentUserModel.SocialToken : loginResult.AccessToken.Token;

            LoadUserData(); // load additional data
        }

        public void LoadUserData()
        {
            // Uses the SDK's current token rather than the model's copy. The response arrives in
            // OnCompleted because this instance is the callback.
            var request = GraphRequest.NewMeRequest(AccessToken.CurrentAccessToken, this);
            var parameters = new Bundle();
            parameters.PutString("fields", "id, email");
            request.Parameters = parameters;
            request.ExecuteAsync();
        }

        #region Methods

        /// <summary>
        /// ВАЖНО!
        /// необходимо перенаправлять результаты активности из MainActivity
        /// </summary>
        public void OnActivityResult(int requestCode, Android.App.Result resultCode, Intent data)
        {
            _callbackManager.OnActivityResult(requestCode, (int)resultCode, data);
        }

        public void OnCompleted(JSONObject data, GraphResponse graphResponse)
        {
            // A Graph error is only logged. The method still tries to read the email and always
            // raises the login.
            if (graphResponse.Error != null)
            {
                _logger.Error(Caller, "error loading user email", graphResponse.Error.Exception);
            }

            try
            {
                // GetString throws when the field is absent, which lands in the catch below.
                var email = data.GetString("email");
                _logger.Debug(Caller, "user email is loaded successfully");

                _currentUserModel.Username = email;
            }
            catch (System.Exception e)
            {
                _logger.Error(Caller, "unable to load user facebook email", e);
                _currentUserModel.Username = string.Empty; // facebook email trimming, as it is a private requarement
            }

            // Completes the pending Login with the model whether or not the email was read.
            RaiseLogin(_currentUserModel);
        }

        protected virtual void RaiseLogin(IAuthenticationUserModel obj, bool? cancelled = false)
        {
            OnLoggedIn?.Invoke(obj, cancelled);
        }

        public Task<string> RefreshToken(IAuthenticationUserModel authUserModel)
        {
            // тут немного криво, не нашел другого способа получить нативно обновленный токен
            var tsc = new TaskCompletionSource<string>();
            // The returned task completes only when the SDK calls one of the receiver's two
            // methods.
            AccessToken.RefreshCurrentAccessTokenAsync(new RefreshedTokenReceiver(tsc)); // на вход принимает колбэк, который выстреливает либо на ошибку, либо на успех
            return tsc.Task;
        }

        private class RefreshedTokenReceiver : Java.Lang.Object, AccessToken.IAccessTokenRefreshCallback
        {
            private TaskCompletionSource<string> _tsc;

            public RefreshedTokenReceiver(TaskCompletionSource<string> tsc)
            {
                _tsc = tsc;
            }

            public void OnTokenRefreshFailed(FacebookException exception)
            {
                _tsc.SetException(exception);
            }

            public void OnTokenRefreshed(AccessToken accessToken)
            {
                _tsc.SetResult(accessToken.Token);
            }
        }

        #endregion
    }
}
