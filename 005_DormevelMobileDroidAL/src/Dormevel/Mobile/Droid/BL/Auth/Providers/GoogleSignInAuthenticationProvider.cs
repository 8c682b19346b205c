/*
 * Signs in with Google through a GoogleSignInClient that requests the user's email and an ID
 * token. Login launches the sign-in intent through the top fragment, which must implement
 * IAuthIntentLauncher, and then waits on a TaskCompletionSource. The activity result must be
 * passed to OnActivityResult, which fills the model and completes that task through the stored
 * one-shot handler. RefreshToken uses silent sign-in, and Logout signs the client out.
 */
using System.Threading.Tasks;

using Android.Gms.Auth.Api;
using Android.Gms.Auth.Api.SignIn;
using Android.Content;
using Android.App;

using BRIRIBEX.Web.ApiMessaging.Messages;

using Dormevel.Mobile.Core.BL.Auth.Models;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using GoogleApp = Dormevel.Mobile.Core.GlobalConstants.GoogleApp;
using Dormevel.Mobile.Droid.AL.Contracts;
using Dormevel.Mobile.Droid.AL.Navigation.Contracts;
using Dormevel.Mobile.Droid.AL.Fragments.Auth;

namespace Dormevel.Mobile.Droid.BL.Auth.Providers
{
    public class GoogleSignInAuthenticationProvider : Java.Lang.Object, IAuthenticationProvider, IActivityResultHandler
    {
        private const string _caller = "GoogleSignInAuthenticationProvider";

        private ILogger _logger;
        private IFragmentsStackManager _fragmentStackManager;

        private IAuthenticationUserModel _authUserModel;
        private GoogleSignInClient _apiClient;

        private System.Action<IAuthenticationUserModel> _loginResultHandler;

        public AuthenticationMethodType AuthType => AuthenticationMethodType.Social;

        public AuthenticationSocialNetwork SocialNetwork => AuthenticationSocialNetwork.Google;

        /// <summary>
        /// The client is built on first use from whichever activity is current at that moment, and
        /// it is reused afterwards.
        /// </summary>
        private GoogleSignInClient ApiClient => _apiClient ?? (_apiClient = GetClient());

        public GoogleSignInAuthenticationProvider(ILogger logger, IFragmentsStackManager fragmentStackManager)
        {
            _logger = logger;
            _fragmentStackManager = fragmentStackManager;
        }

        public async Task<IAuthenticationUserModel> Login(IAuthenticationUserModel authUserModel)
        {
            // A non-null handler marks a pending login, so an overlapping Login fails at once.
            if (_loginResultHandler != null)
                throw new System.OperationCanceledException("Auth provider already in progress.");

            _authUserModel = authUserModel;

            var taskSrc = new TaskCompletionSource<IAuthenticationUserModel>();

            var intent = ApiClient.SignInIntent;

            if (_fragmentStackManager.GetCurrentTopFragment() is IAuthIntentLauncher authStarter)
            {
                // Assigned before the intent is launched: Login runs off the UI thread, so the result
                // may reach OnActivityResult before the launch call returns here.
                _loginResultHandler = (IAuthenticationUserModel userModel) =>
                {
                    // The handler clears itself before completing the task, so code that runs
                    // after Login may start a new login.
                    _loginResultHandler = null;
                    taskSrc.SetResult(userModel);
                    _logger.Debug(_caller, "Login completed");
                };
                authStarter.LaunchAuthIntent(intent);
            }
            else
                throw new System.NotSupportedException($"Current top fragment does not implement {nameof(IAuthIntentLauncher)}");

            return await taskSrc.Task;
        }

        public void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            // If a result arrives without a preceding Login, it is written into a new model.
            _authUserModel ??= new AuthenticationUserModel();

            //data может быть null, несмотря на то, что написано в документации.
            var result = global::Android.Gms.Auth.Api.Auth.GoogleSignInApi.GetSignInResultFromIntent(data);

            // On failure or a null result, the model keeps its earlier username and token, and the
            // handler still runs. Login then returns that unchanged model instead of waiting
            // forever.
            if (result != null && result.IsSuccess)
            {
                var acct = result.SignInAccount;
                _authUserModel.Username = acct.Email;
                _authUserModel.SocialToken = acct.IdToken;
            }

            // With no login pending, only the model is updated.
            _loginResultHandler?.Invoke(_authUserModel);
        }

        public void Logout()
        {
            _logger.Debug(_caller, "Going to sign out");
            // The sign-out task is started and not awaited.
            ApiClient.SignOutAsync();
        }

        public async Task<string> RefreshToken(IAuthenticationUserModel authUserModel)
        {
            var account = await ApiClient.SilentSignInAsync();
            if (account != null)
            {
                _logger.Debug(_caller, "Token refreshed succesfully");
                return account.IdToken;
            }
            _logger.Debug(_caller, "Token failed to refresh");
            // When silent sign-in yields no account, an empty string is returned instead of
            // throwing.
            return string.Empty;
        }

        private GoogleSignInClient GetClient()
        {
            var gso = new GoogleSignInOptions.Builder(GoogleSignInOptions.DefaultSignIn)
                .RequestEmail()
                .RequestIdToken(GoogleApp.GoogleAuthClientId) // client id
                .Build();
            var activity = ((App)(Application.Context)).CurrentActivity;
            return GoogleSignIn.GetClient(activity, gso);
        }
    }
}
