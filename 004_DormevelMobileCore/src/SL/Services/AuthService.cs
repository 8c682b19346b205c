/*
 * Wraps the authentication endpoints of the remote API: registration, login, linking-PIN
 * verification, the password-reset steps and subscriber lookup. Each public method posts or gets
 * through the injected IRestClient and returns the deserialized value on HTTP 200. Other status
 * codes map to typed Dormevel exceptions that carry localized AppStrings messages. Status codes
 * without a case go to ProcessUnexpectedErrors, which throws only when the response carries an
 * Error; otherwise the method returns a default value or simply completes. The JSON serializer is
 * resolved lazily and is used only to read the body of a login redirect response.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.SL.Services.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Core.Utils.Serialization.Contracts;
using Dormevel.Mobile.Core.Utils.WebClient;
using Dormevel.Mobile.Core.Utils.WebClient.Contracts;
using Dormevel.Mobile.Core.Utils.WebClient.Responses;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Core.SL.Exceptions.Auth;
using BRIRIBEX.Web.Models.Users;
using BRIRIBEX.Web.ApiMessaging.Messages;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.BL.Auth.Models;
using Dormevel.Mobile.Core.BL.Data.Extensions;
using SignInResponse = BRIRIBEX.Web.ApiMessaging.Messages.SignInResponse;

namespace Dormevel.Mobile.Core.SL.Services
{
    /// <summary>
    /// Unlike the other services in this document it does not derive from BaseService, so it holds
    /// its own client and logger and its own unexpected-error handling.
    /// </summary>
    public class AuthService : IAuthService
    {
        private readonly IRestClient _restClient;
        private readonly ILogger _logger;

        private IJsonSerializer _serializer;
        /// <summary>
        /// Resolved from App.IoCContainer on first access and cached in _serializer, so later reads
        /// reuse that instance; only the RedirectMethod branch of Login reads it.
        /// </summary>
        private IJsonSerializer Serializer => _serializer ?? (_serializer = App.IoCContainer.Resolve<IJsonSerializer>());

        public AuthService(IRestClient restClient, ILogger logger)
        {
            _restClient = restClient;
            _logger = logger;
        }

        /// <summary>
        /// Posts the registration request and returns the sign-in response on 200. A 300 Ambiguous
        /// status raises the duplicate-email error and 409 Conflict the duplicate-username error;
        /// both messages are formatted with registerRequest.Username.
        /// </summary>
        public async Task<SignInResponse> Register(RegisterRequest registerRequest, RequestPriority priority = RequestPriority.UserInitiated)
        {
            // Each call owns a fresh token source whose token is handed to the client; it is
            // disposed when the block exits, after the awaited request has finished.
            using (var cts = new CancellationTokenSource())
            {
                var result =
                    await
                        _restClient.PostAsync<SignInResponse>(GlobalConstants.Api.Register, priority, data: registerRequest, cancellationToken: cts.Token).ConfigureAwait(false);

                if (result.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    return result.Value;
                }

                switch (result.StatusCode)
                {
                    case System.Net.HttpStatusCode.Ambiguous:
                        throw new DormevelEmailDuplicateException(string.Format(AppStrings.Error_Email_Duplicate, registerRequest.Username));
                    case System.Net.HttpStatusCode.Conflict:
                        throw new DormevelUsernameDuplicateException(string.Format(AppStrings.Error_Username_Duplicates, registerRequest.Username));
                    default:
                        ProcessUnexpectedErrors(result.Error);
                        break;
                }

                // Reached only when ProcessUnexpectedErrors did not throw, that is for an unmapped
                // status with a null Error, so callers must expect null here.
                return default(SignInResponse);
            }
        }

        /// <summary>
        /// Posts the credentials model and returns the sign-in response on 200; retryOnError is
        /// passed to the client unchanged. Failure kinds are told apart only by status code, for
        /// example a wrong password (203) from an unknown user (404) or a locked account (405).
        /// </summary>
        public async Task<SignInResponse> Login(IAuthenticationUserModel authUserModel, RequestPriority priority = RequestPriority.UserInitiated, bool retryOnError = true)
        {
            using (var cts = new CancellationTokenSource())
            {
                var result =
                    await
                        _restClient.PostAsync<SignInResponse>(GlobalConstants.Api.Login,
                            priority,
                            authUserModel,
                            cts.Token,
                            retryOnError: retryOnError)
                            .ConfigureAwait(false);

                if (result.StatusCode == HttpStatusCode.OK)
                {
                    return result.Value;
                }

                switch (result.StatusCode)
                {
                    case HttpStatusCode.BadRequest:
                        throw new DormevelUsernameOrPasswordEmpty(AppStrings.Error_UsernamePasswordEmpty);
                    case HttpStatusCode.Found:
                        throw new DormevelUserHasSocialRegistrationException(AppStrings.Error_UserHasSocialRegistration);
                    case HttpStatusCode.NotFound:
                        throw new DormevelInvalidUsername(AppStrings.Error_Invalid_Username);
                    case HttpStatusCode.NonAuthoritativeInformation:
                        throw new DormevelInvalidPasswordException(AppStrings.Error_Invalid_Password);
                    case HttpStatusCode.MethodNotAllowed:
                        throw new DormevelAccountIsLockedException(AppStrings.Error_Account_Locked);
                    // NoContent and InternalServerError end in the same generic exception, as
                    // NotAcceptable and PartialContent below share the missing-email message.
                    case HttpStatusCode.NoContent:
                        throw new DormevelException(AppStrings.Error_SomethingWentWrong_Message);
                    case HttpStatusCode.InternalServerError:
                        throw new DormevelException(AppStrings.Error_SomethingWentWrong_Message);
                    case HttpStatusCode.Unauthorized:
                        throw new DormevelNotAuthorizedException(AppStrings.Error_SocialTokenExpired);
                    case HttpStatusCode.NotAcceptable:
                        throw new DormevelInvalidEmailException(AppStrings.Error_NoEmailAssociatedWithSocialNetwork);
                    case HttpStatusCode.PartialContent:
                        throw new DormevelInvalidEmailException(AppStrings.Error_NoEmailAssociatedWithSocialNetwork);
                    case HttpStatusCode.ServiceUnavailable:
                        throw new DormevelServiceUnavailableException(AppStrings.Error_SomethingWentWrong_Message);
                    // 303 RedirectMethod is the only case that reads the raw body: it is
                    // deserialized as an AuthenticationPinResult, and both branches throw, so this
                    // case never falls through.
                    case HttpStatusCode.RedirectMethod:
                        AuthenticationPinResult pinResult = this.Serializer.Deserialize<AuthenticationPinResult>(result.Content);

                        // Without Data, Message is treated as an email address and masked with
                        // MaskEmail before it goes into the sign-in-by-contact-mail error.
                        if (pinResult.Data == null)
                        {
                            throw new DormevelSignInByContactMailException(string.Format(AppStrings.Error_AuthUserTryToSignInByContactMail, pinResult.Message.MaskEmail()));
                        }

                        // With Data present, the email goes to DormevelLinkAccountException both
                        // in the message text and as a separate argument.
                        string email = pinResult.Data.Email;
                        throw new DormevelLinkAccountException($"User accounts with email {email} should be linked", email);
                    default:
                        ProcessUnexpectedErrors(result.Error);
                        break;
                }
                // Same null fallthrough as in Register.
                return default(SignInResponse);
            }
        }

        /// <summary>
        /// Posts the PIN model to the PIN endpoint and returns the sign-in response on 200. 504,
        /// 412 and 409 mean an expired PIN, exhausted attempts and a wrong PIN. The codes 404, 203,
        /// 405 and 302 overlap with Login, but 404 and 203 raise a plain DormevelException here.
        /// </summary>
        public async Task<SignInResponse> VerifyLinkingPin(VerificationPinModel pinDataRequest, RequestPriority priority = RequestPriority.UserInitiated)
        {
            using (var cts = new CancellationTokenSource())
            {
                var result =
                    await
                        _restClient.PostAsync<SignInResponse>(GlobalConstants.Api.PinEndPoint, priority, pinDataRequest, cts.Token).ConfigureAwait(false);
                if (result.StatusCode == HttpStatusCode.OK)
                {
                    return result.Value;
                }

                switch (result.StatusCode)
                {
                    case HttpStatusCode.GatewayTimeout:
                        throw new DormevelPinTimeoutException(AppStrings.Error_Linking_Pin_TimeOut);
                    case HttpStatusCode.PreconditionFailed:
                        throw new DormevelTooManyAttemptsException(AppStrings.Error_Pin_Linking_Attempts_Ended);
                    case HttpStatusCode.Conflict:
                        throw new DormevelIncorectPinException(AppStrings.Error_Pin_Incorrect);
                    case HttpStatusCode.NotFound:
                        throw new DormevelException(AppStrings.Error_Invalid_Username);
                    case HttpStatusCode.NonAuthoritativeInformation:
                        throw new DormevelException(AppStrings.Error_Invalid_Password);
                    case HttpStatusCode.MethodNotAllowed:
                        throw new DormevelAccountIsLockedException(AppStrings.Error_Account_Locked);
                    // 417 ExpectationFailed here means the user belongs to no group, while
                    // ResetPasswordRequest and ResetPassword give the same code other meanings.
                    case HttpStatusCode.ExpectationFailed:
                        throw new DormevelException(AppStrings.Error_UserDoesNotBelongToAnyGroup);
                    case HttpStatusCode.Found:
                        throw new DormevelUserHasSocialRegistrationException(AppStrings.Error_User_Has_Social_Registration);
                    case HttpStatusCode.NoContent:
                        throw new DormevelUserProfileNotFoundException(AppStrings.Error_SomethingWentWrong_Message);
                    case HttpStatusCode.InternalServerError:
                        throw new DormevelException(AppStrings.Error_Internal_Server_Error);
                    default:
                        ProcessUnexpectedErrors(result.Error);
                        break;
                }
                return default(SignInResponse);
            }
        }

        /// <summary>
        /// Posts the bare email string as the request body to start a password reset. Only the
        /// status is checked, never the bool payload of a 200 response. A non-200 status with no
        /// case and a null Error completes without throwing, so the caller sees it as success.
        /// </summary>
        public async Task ResetPasswordRequest(string email, RequestPriority priority = RequestPriority.UserInitiated)
        {
            using (var cts = new CancellationTokenSource())
            {
                var result =
                    await
                        this._restClient.PostAsync<bool>(GlobalConstants.Api.RestorePasswordRequest, priority, email, cts.Token).ConfigureAwait(false);

                if (result.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    this._logger.Debug("AuthService.ResetPasswordRequest()", "Password reset for " + email + " sucessful");
                    return;
                }

                switch (result.StatusCode)
                {
                    // 500 is mapped to DormevelInvalidEmailException with the generic message, so
                    // catching that type alone does not separate a bad address from a server
                    // failure.
                    case System.Net.HttpStatusCode.InternalServerError:
                        throw new DormevelInvalidEmailException(AppStrings.Error_SomethingWentWrong_Message);
                    case System.Net.HttpStatusCode.BadRequest:
                        throw new DormevelInvalidEmailException(AppStrings.Error_Email_Invalid);
                    case System.Net.HttpStatusCode.NotFound:
                        throw new DormevelUsernameNotExistException(AppStrings.Error_Username_NotExist);
                    case System.Net.HttpStatusCode.ExpectationFailed:
                        throw new DormevelUsernameDuplicateException(AppStrings.Error_SomethingWentWrong_Message);
                    case System.Net.HttpStatusCode.NoContent:
                        throw new DormevelLoadUserInforFailedException(AppStrings.Error_Username_InfoMissing);
                    default:
                        ProcessUnexpectedErrors(result.Error);
                        break;
                }
            }
        }

        /// <summary>
        /// Posts the email and PIN of the reset flow; 409 is a wrong PIN, 504 an expired PIN and
        /// 412 no attempts left. Like ResetPasswordRequest, it returns normally on an unmapped
        /// status with a null Error.
        /// </summary>
        public async Task ResetPasswordCheckPin(CheckPinRequest pinRequest, RequestPriority priority = RequestPriority.UserInitiated)
        {
            using (var cts = new CancellationTokenSource())
            {
                var result =
                    await
                        this._restClient.PostAsync<bool>(GlobalConstants.Api.RestorePasswordPin, priority, pinRequest, cts.Token).ConfigureAwait(false);

                if (result.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    this._logger.Debug("AuthService.ResetPasswrodCheckPin()", "Check pin for " + pinRequest.Email + " sucessful");
                    return;
                }

                switch (result.StatusCode)
                {
                    case System.Net.HttpStatusCode.BadRequest:
                        throw new DormevelInvalidEmailException(AppStrings.Error_Email_Invalid);
                    case System.Net.HttpStatusCode.Conflict:
                        throw new DormevelIncorectPinException(AppStrings.Error_Pin_Incorrect);
                    case System.Net.HttpStatusCode.GatewayTimeout:
                        throw new DormevelPinTimeoutException(AppStrings.Error_Pin_TimeOut);
                    case System.Net.HttpStatusCode.PreconditionFailed:
                        throw new DormevelTooManyAttemptsException(AppStrings.Error_Pin_ResetPassword_Attempts_Ended);
                    default:
                        ProcessUnexpectedErrors(result.Error);
                        break;
                }
            }
        }

        /// <summary>
        /// Posts the reset model that carries the new password. 400 means the model was rejected
        /// and 417 that the passwords do not match. 504, 412 and 409 keep the PIN meanings they
        /// have in ResetPasswordCheckPin, but the timeout uses a set-password message.
        /// </summary>
        public async Task ResetPassword(ResetPasswordModel resetPasswordModel, RequestPriority priority = RequestPriority.UserInitiated)
        {
            using (var cts = new CancellationTokenSource())
            {
                var result =
                    await
                        this._restClient.PostAsync<bool>(GlobalConstants.Api.RestorePasswordSetPassword, priority, resetPasswordModel, cts.Token).ConfigureAwait(false);

                if (result.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    this._logger.Debug("AuthenticationManager.ResetPassword()", "Check pin for " + resetPasswordModel.Email + " sucessful");
                    return;
                }

                switch (result.StatusCode)
                {
                    case System.Net.HttpStatusCode.BadRequest:
                        throw new DormevelInvalidPasswordModelException(AppStrings.Error_ResetPassword_BadRequest);
                    case System.Net.HttpStatusCode.ExpectationFailed:
                        throw new DormevelPasswordDoNotmatchException(AppStrings.Error_Password_DoNotMatch);
                    case System.Net.HttpStatusCode.GatewayTimeout:
                        throw new DormevelPinTimeoutException(AppStrings.Error_SetPassword_Pin_TimeOut);
                    case System.Net.HttpStatusCode.PreconditionFailed:
                        throw new DormevelTooManyAttemptsException(AppStrings.Error_Pin_ResetPassword_Attempts_Ended);
                    case System.Net.HttpStatusCode.Conflict:
                        throw new DormevelIncorectPinException(AppStrings.Error_Pin_Incorrect);
                    default:
                        ProcessUnexpectedErrors(result.Error);
                        break;
                }
            }
        }


        /// <summary>
        /// Posts the cookie id string as the body and returns the subscriber on 200. Only 500 has
        /// its own exception. Any other status goes to ProcessUnexpectedErrors, and if that does
        /// not throw, whatever Value the client placed in the response is returned, which may be
        /// null.
        /// </summary>
        public async Task<SubscriberModel> SubscribeNative(string cookieId, RequestPriority priority = RequestPriority.UserInitiated)
        {
            using (var cts = new CancellationTokenSource())
            {
                var result =
                    await
                        this._restClient.PostAsync<SubscriberModel>(GlobalConstants.Api.SubscribeNative,
                            priority,
                            cookieId,
                            cts.Token)
                            .ConfigureAwait(false);

                if (result.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    // Each step of the log line uses null-conditional access, so a 200 with no
                    // body logs an empty id instead of throwing.
                    this._logger.Debug(nameof(IAuthService.SubscribeNative), "Received subscriber with id: " + (result?.Value?.NativeSubscriberID ?? string.Empty));
                    return result.Value;
                }

                if (result.StatusCode == System.Net.HttpStatusCode.InternalServerError)
                {
                    throw new DormevelException(AppStrings.Error_Internal_Server_Error);
                }

                ProcessUnexpectedErrors(result.Error);
                return result?.Value;
            }
        }

        /// <summary>
        /// Inserts userId into the SubscribeExistingUser format string and sends a GET instead of a
        /// POST; status handling matches SubscribeNative.
        /// </summary>
        public async Task<SubscriberModel> SubscribeExistingAccount(string userId, RequestPriority priority = RequestPriority.UserInitiated)
        {
            using (var cts = new CancellationTokenSource())
            {
                var url = string.Format(GlobalConstants.Api.SubscribeExistingUser, userId);
                var result =
                    await
                        this._restClient
                            .GetAsync<SubscriberModel>(url, priority,  cts.Token)
                            .ConfigureAwait(false);

                if (result.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    this._logger.Debug("AuthenticationManager.SubscribeExistingAccount(" + userId + ")", "Received subscriber with id: " + result.Value.NativeSubscriberID);
                    return result.Value;
                }

                if (result.StatusCode == System.Net.HttpStatusCode.InternalServerError)
                {
                    throw new DormevelException(AppStrings.Error_Internal_Server_Error);
                }

                ProcessUnexpectedErrors(result.Error);
                return result?.Value;
            }
        }

        /// <summary>
        /// Shared fallback for statuses without their own case. A null error returns with no
        /// effect, and the caller then falls back to its default result. Otherwise the message is
        /// logged together with the inner exception. OperationCanceledException and its subclasses,
        /// such as TaskCanceledException, become a slow-connection NetworkException; anything else
        /// is wrapped in DormevelUnexpectedServerException, which keeps the original as its cause.
        /// </summary>
        protected void ProcessUnexpectedErrors(Exception error)
        {
            if (error != null)
            {
                this._logger.Error("AuthService", "Unexpected error " + error.Message, error.InnerException);
                if (error is OperationCanceledException)
                {
                    throw new NetworkException(AppStrings.Error_Network_ConnectionIsTooSlow);
                }
                throw new DormevelUnexpectedServerException(AppStrings.Error_Unexpected, error);
            }
        }
    }
}
