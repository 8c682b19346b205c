/*
 * Runs social sign-in for auth screens. Facebook and Google go through SignIn, which marks the
 * model as social and calls AuthManager.Login. Apple starts an external flow, and its outcome is
 * popped from the provider on every OnResume and passed to DoLoginAsync. Activity results arrive
 * by two routes: the registered launcher forwards them to the Google provider, and the
 * OnActivityResult override forwards them to the Facebook provider. A Google attempt without
 * GET_ACCOUNTS asks for the permission through a second launcher and retries once it is granted.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using AndroidX.Activity.Result;
using AndroidX.Activity.Result.Contract;
using AndroidX.Fragment.App;
using BRIRIBEX.Web.ApiMessaging.Messages;
using Dormevel.Mobile.Core.AL.ViewModels.Screens;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.AppleSignIn;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.Auth.Navigation;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.BL.Auth.Models;
using static Dormevel.Mobile.Core.GlobalConstants;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Core.SL.Exceptions.Auth;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils.Dialogs;
using Dormevel.Mobile.Droid.AL.Common;
using Dormevel.Mobile.Droid.AL.Contracts;
using Dormevel.Mobile.Droid.AL.Fragments.Common;
using Dormevel.Mobile.Droid.AL.Utils;
using Dormevel.Mobile.Droid.AL.Utils.Contracts;
using Dormevel.Mobile.Droid.BL.Auth.Providers;

namespace Dormevel.Mobile.Droid.AL.Fragments.Auth
{
    /// <summary>
    /// The view model must be an auth screen view model, because the sign-in paths use its
    /// ConnectionHelper, TrackSignin and AlertHelper. LaunchAuthIntent implements
    /// IAuthIntentLauncher by sending the intent through the fragment's auth launcher.
    /// </summary>
    public abstract class BaseAuthFragment<T> : BaseFragment<T>, IAuthIntentLauncher
        where T : BaseAuthScreenViewModel<AuthScreenNavigationParameter>
    {
        /// <summary>
        /// Log tag used only by the error branch of AppleSignInCallback.
        /// </summary>
        private const string Caller = nameof(BaseAuthFragment<T>);

        private readonly ActivityResultLauncher _authActivityLauncher;
        private readonly ActivityResultLauncher _permissionLauncher;

        /// <summary>
        /// Resolved from the container on every access, so no provider instance is cached here. The
        /// cast throws InvalidCastException if the factory returns some other type for Facebook.
        /// </summary>
        private FacebookAuthenticationProvider FacebookAuthProvider => (FacebookAuthenticationProvider)App.IoCContainer.Resolve<IAuthenticationProviderFactory>().GetProvider(AuthenticationSocialNetwork.Facebook);

        private GoogleSignInAuthenticationProvider GoogleAuthProvider => (GoogleSignInAuthenticationProvider)App.IoCContainer.Resolve<IAuthenticationProviderFactory>().GetProvider(AuthenticationSocialNetwork.Google);
        
        private IPermissionUtils PermissionUtils => App.IoCContainer.Resolve<IPermissionUtils>();

        protected BaseAuthFragment() : base()
        {
            // AndroidX requires launchers to be registered before the fragment is created, which
            // is why this happens in the constructor and not in a lifecycle callback. Auth results
            // go to OnAuthActivityResult, and permission answers go to OnPermissonsResult.
            _authActivityLauncher = RegisterForActivityResult(new ActivityResultContracts.StartActivityForResult(), new ActivityResultCallback<ActivityResult>(OnAuthActivityResult));
            _permissionLauncher = RegisterForActivityResult(new ActivityResultContracts.RequestMultiplePermissions(), new ActivityResultCallback<Java.Util.HashMap>(OnPermissonsResult));
        }

        public override void OnResume()
        {
            base.OnResume();
            // Apple sign-in has no result callback in this class. Its outcome is picked up from
            // the provider each time the fragment comes back to the foreground.
            HandleAppleSignInResultIfNeeded();
        }

        public override void OnStop()
        {
            base.OnStop();
            // Hides any loader still shown by a sign-in that had not finished when the fragment
            // stopped.
            Loader.Hide();
        }

        public override void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            var result = (Result)resultCode;

            // Only a canceled result hides the loader here. Other results leave it up for the
            // provider's login to finish, and the finally blocks in SignIn and DoLoginAsync hide
            // it.
            if (result == Result.Canceled)
            {
                Loader.Hide();
            }

            // Pass the result to the additional providers
            FacebookAuthProvider.OnActivityResult(requestCode, result, data);
        }

        public void LaunchAuthIntent(Intent intent)
        {
            // The result comes back through OnAuthActivityResult, not through the OnActivityResult
            // override.
            _authActivityLauncher.Launch(intent);
        }

        protected async Task SignInWithFacebook()
        {
            try
            {
                // When the check reports false, the method returns without signing in or tracking
                // anything.
                var internetIsReachable = await ViewModel.ConnectionHelper.CheckIsApiReachableWithAlarm();

                if (internetIsReachable)
                {
                    var authUserModel = new AuthenticationUserModel
                    {
                        SocialNetwork = AuthenticationSocialNetwork.Facebook
                    };

                    await SignIn(authUserModel);
                    
                    // SignIn catches every exception, so this event is tracked after any attempt
                    // that got past the reachability check, including canceled or failed ones.
                    ViewModel.TrackSignin(AnalyticsEvents.sign_in_up_method.facebook);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(nameof(BaseAuthFragment<T>.SignInWithFacebook), ex.Message, ex);
            }
        }

        protected async Task SignInWithGoogle()
        {
            try
            {
                var internetIsReachable = await ViewModel.ConnectionHelper.CheckIsApiReachableWithAlarm();

                if (internetIsReachable)
                {
                    var authUserModel = new AuthenticationUserModel
                    {
                        SocialNetwork = AuthenticationSocialNetwork.Google
                    };

                    // Without the permission, nothing is signed in here. The request's answer
                    // arrives in OnPermissonsResult, which calls this method again.
                    if (PermissionUtils.CheckPermission(Activity, "android.permission.GET_ACCOUNTS"))
                    {
                        // Points App.CurrentActivity at this fragment's activity before the Google
                        // login starts.
                        RestoreContext();
                        await SignIn(authUserModel);

                        ViewModel.TrackSignin(AnalyticsEvents.sign_in_up_method.google);
                    }
                    else
                    {
                        PermissionUtils.RequestPermission(this, _permissionLauncher, "android.permission.GET_ACCOUNTS", AppStrings.Google_PermissionRationaleMessage, AppStrings.Google_PermissionRationaleActionTitle);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(nameof(BaseAuthFragment<T>.SignInWithGoogle), ex.Message, ex);
            }
        }
        
        protected void SignInWithApple()
        {
            try
            {
                // Only starts the flow. Its result is read later in
                // HandleAppleSignInResultIfNeeded. A failure to start is logged and shown as a
                // toast.
                AppleCustomAuthProvider.Start();
            }
            catch (Exception ex)
            {
                Logger.Error(nameof(SignInWithApple), ex.Message, ex);
                AlertUtils.ShowToast(Activity, AppStrings.Error_SomethingWentWrong_Message);
            }
        }
        
        private void OnAuthActivityResult(ActivityResult result)
        {
            var resultCode = ((Result)result.ResultCode);

            if (resultCode == Result.Canceled)
            {
                Loader.Hide();
            }

            // Request code 0 is passed because the launcher API carries no request codes. The
            // null-conditional call skips forwarding when the factory returns no Google provider.
            GoogleAuthProvider?.OnActivityResult(0, resultCode, result.Data);
        }

        private void OnPermissonsResult(Java.Util.HashMap hashMap)
        {
            // Google sign-in is retried only when the map holds the permission with a true value;
            // a denial or a missing key does nothing. Task.Run starts the retry off the callback
            // thread, and the retry checks the permission again before signing in.
            if (hashMap.ContainsKey("android.permission.GET_ACCOUNTS") && (bool)hashMap.Get("android.permission.GET_ACCOUNTS"))
                Task.Run(SignInWithGoogle);
        }
        
        private async Task SignIn(AuthenticationUserModel authUserModel)
        {
            var externalAuthSocialNetwork = authUserModel.SocialNetwork;
            // AuthType is forced to Social whatever the caller set. The network is copied
            // beforehand so the error handlers below can use it.
            authUserModel.AuthType = AuthenticationMethodType.Social;

            try
            {
                // Shown before login and always hidden again in the finally block, whatever the
                // outcome.
                Loader.Show(AppStrings.Loader_Processing);
                await AuthManager.Login(authUserModel);
                KeyboardUtils.HideKeyboard(Activity);
            }
            catch (DormevelSocialAuthCanceledException ex)
            {
                Logger.Info("BaseAuthFragment.SignIn()", ex.Message);
            }
            catch (DormevelSocialAuthErrorException fsaeex)
            {
                AlertUtils.ShowToast(Activity, AppStrings.Error_SomethingWentWrong_Message);
                Logger.Info("BaseAuthFragment.SignIn()", fsaeex.Message);
            }
            catch (DormevelLinkAccountException)
            {
                // A link-account failure shows no toast. It only triggers the Google logout, when
                // the attempt was Google.
                SocialSignInErrorHandler(externalAuthSocialNetwork);
            }
            catch (DormevelNoAccountSelected fnasEx)
            {
                AlertUtils.ShowToast(Activity, fnasEx.Message);
            }
            catch (DormevelException ex)
            {
                // Clauses are tried in order, so this one handles only DormevelException types not
                // matched above. Like the network and general clauses below, it logs the message,
                // logs out of Google for Google attempts, and shows a toast.
                Logger.Info("BaseAuthFragment.SignIn()", ex.Message);
                SocialSignInErrorHandler(externalAuthSocialNetwork);
                
                AlertUtils.ShowToast(Activity, ex.Message);
            }
            catch (NetworkException ex)
            {
                Logger.Info("BaseAuthFragment.SignIn()", ex.Message);
                SocialSignInErrorHandler(externalAuthSocialNetwork);
                
                AlertUtils.ShowToast(Activity, ex.Message);
            }
            catch (Exception ex)
            {
                Logger.Info("BaseAuthFragment.SignIn()", ex.Message);
                SocialSignInErrorHandler(externalAuthSocialNetwork);
                
                AlertUtils.ShowToast(Activity, AppStrings.Error_Unexpected);
            }
            finally
            {
                // Runs after success and after every handled failure, so App.CurrentActivity is
                // set again and the loader is hidden on every path.
                RestoreContext();
                Loader.Hide();
            }
        }

        private void SocialSignInErrorHandler(AuthenticationSocialNetwork socialNetwork)
        {
            // Only Google and GoogleV2 failures log out of the provider. A Facebook or Apple
            // failure leaves provider state as it is.
            if (socialNetwork == AuthenticationSocialNetwork.Google || 
                socialNetwork == AuthenticationSocialNetwork.GoogleV2)
                GoogleAuthProvider.Logout();
        }
        private void RestoreContext()
        {
            // Does nothing when there is no activity or its application context is not App.
            if (Activity?.ApplicationContext is App app)
            {
                app.CurrentActivity = Activity;
            }
        }
        protected async Task DoLoginAsync(IAuthenticationUserModel authUserModel)
        {
            try
            {
                // Apple logins get the animation-only loader; every other network gets
                // LoaderAlarm. A null model makes the null-conditional comparison false, so it
                // gets LoaderAlarm.
                LoaderOption loaderOption = authUserModel?.SocialNetwork == AuthenticationSocialNetwork.AppleCustom ? LoaderOption.AnimationOnly : LoaderOption.LoaderAlarm;
                var internetIsReachable = await ViewModel.ConnectionHelper.CheckIsApiReachableWithAlarm(loaderOption);
                // The outer try catches failures of the reachability check itself. The inner one
                // turns login failures into OK alerts with a title that depends on the exception
                // type.
                if (internetIsReachable)
                {
                    try
                    {
                        await AuthManager.Login(authUserModel);
                    }
                    catch (DormevelSocialAuthCanceledException ex)
                    {
                        Logger.Info(nameof(BaseAuthFragment<T>.DoLoginAsync), ex.Message, ex);
                    }
                    catch (DormevelSocialAuthErrorException)
                    {
                        AlertUtils.ShowOkAlert(Context, AppStrings.Error_SomethingWentWrong, AppStrings.Error_SomethingWentWrong_Message);
                    }
                    catch (DormevelAccountIsLockedException falEx)
                    {
                        Logger.Error(nameof(BaseAuthFragment<T>.DoLoginAsync), falEx.Message, falEx);
                        AlertUtils.ShowOkAlert(Context, AppStrings.Error_LoginFailed, falEx.Message);
                    }
                    catch (DormevelException ex)
                    {
                        Logger.Error(nameof(BaseAuthFragment<T>.DoLoginAsync), ex.Message, ex);
                        AlertUtils.ShowOkAlert(Context, AppStrings.Error_LoginFailed, ex.Message);
                    }
                    catch (NetworkException ex)
                    {
                        Logger.Error(nameof(BaseAuthFragment<T>.DoLoginAsync), ex.Message, ex);
                        AlertUtils.ShowOkAlert(Context, AppStrings.Error_Network_Issue_Title, ex.Message);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(nameof(BaseAuthFragment<T>.DoLoginAsync), ex.Message, ex);
                        AlertUtils.ShowOkAlert(Context, AppStrings.Error_SomethingWentWrong, AppStrings.Error_PleaseTryAgainLater);
                    }
                    finally
                    {
                        // Reached only when the API was reachable; the loader is not hidden here
                        // when the check fails.
                        Loader.Hide();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(nameof(BaseAuthFragment<T>.DoLoginAsync), ex.Message, ex);
            }
        }
        
        private IAppleCustomSignInProvider AppleCustomAuthProvider => (IAppleCustomSignInProvider)App.IoCContainer.Resolve<IAuthenticationProviderFactory>().GetProvider(AuthenticationSocialNetwork.AppleCustom);

        /// <summary>
        /// Called from OnResume, so it is async void. The try block keeps a callback failure from
        /// escaping onto the UI thread. Popping means each Apple result is handled once, and later
        /// resumes with nothing pending return at once.
        /// </summary>
        private async void HandleAppleSignInResultIfNeeded()
        {
            var result = AppleCustomAuthProvider.PopResult();
            if (result == null)
                return;
         
            try
            {
                await AppleSignInCallback(result);
            }
            catch (Exception ex)
            {
                Logger.Error("AppleSignIn_Custom", ex.Message, ex);
            }
        }

        private async Task AppleSignInCallback(AppleSignInFinished result)
        {
            // Only Success and Error are handled. Any other status returns silently.
            if (result.AuthStatus == AppleSignInFinished.Status.Success)
            {
                var authResponse = result.Response;
                // The Apple authorization code is sent as the social token, with empty username
                // and password, and the names come from the Apple response.
                var authUserModel = new AuthenticationUserModel
                {
                    AuthType = AuthenticationMethodType.Social,
                    FirstName = authResponse.FirstName,
                    LastName = authResponse.LastName,
                    Password = string.Empty,
                    SocialNetwork = AuthenticationSocialNetwork.AppleCustom,
                    SocialToken = authResponse.AuthorizationCode,
                    Username = string.Empty
                };
                // ConfigureAwait(false) lets the TrackSignin call below resume off the UI thread.
                // DoLoginAsync catches its own exceptions, so tracking runs whether or not the
                // login succeeded.
                await DoLoginAsync(authUserModel).ConfigureAwait(false);
                ViewModel.TrackSignin(AnalyticsEvents.sign_in_up_method.apple);
            }
            else if (result.AuthStatus == AppleSignInFinished.Status.Error)
            {
                ViewModel.AlertHelper.ShowOkDialog(AppStrings.Error_SomethingWentWrong_Message, AppStrings.AppName, AppStrings.Message_Ok);
                // Logs the exception when there is one. Otherwise it logs the response's error
                // text, which may be empty when there is no response.
                if (result.Exception != null)
                    Logger.Error(Caller, result.Exception.Message, result.Exception);
                else
                    Logger.Error(Caller, $"Response error: {result.Response?.Error}");
            }
        }
    }
}
