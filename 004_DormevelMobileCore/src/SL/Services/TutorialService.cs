/*
 * Loads tutorials through BaseService's GetAsync and turns HTTP status codes into Dormevel
 * exceptions. Each method logs any exception with its method name and rethrows it unchanged, so
 * callers still receive the original exception type. GetUserTutorials never returns null, while
 * GetUpdatedUserTutorial returns null when the response is null or an unexpected status does not
 * throw.
 */
namespace Dormevel.Mobile.Core.SL.Services
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;
    using System.Threading.Tasks;

    using BRIRIBEX.Web.Models.MobileContent.UserTutorial;

    using Dormevel.Mobile.Core.BL.Auth.Contracts;
    using Dormevel.Mobile.Core.Resources;
    using Dormevel.Mobile.Core.SL.Exceptions;
    using Dormevel.Mobile.Core.SL.Services.Contracts;
    using Dormevel.Mobile.Core.Utils.Logger.Contracts;
    using Dormevel.Mobile.Core.Utils.WebClient;
    using Dormevel.Mobile.Core.Utils.WebClient.Contracts;
    using Dormevel.Mobile.Core.Utils.WebClient.Responses;

    public sealed class TutorialService : BaseService, ITutorialService
    {
        public TutorialService(IRestClient restClient, IAuthenticationManager authManager, ILogger logger) : base(
            restClient,
            authManager,
            logger)
        {
            this.Caller = "TutorialService";
        }
        
        public async Task<IEnumerable<UserTutorialModel>> GetUserTutorials(
            RequestPriority priority,
            TutorialType tutorialType = TutorialType.UNDEFINED,
            string languageId = null)
        {
            // Stays null on a null response or an unexpected status; the final return turns that
            // into an empty sequence.
            IEnumerable<UserTutorialModel> result = null;
            try
            {
                // The type is always sent; with the default it is sent as the enum name UNDEFINED.
                var parameters = new List<KeyValuePair<string, string>>
                {
                    new KeyValuePair<string, string>("tutorialType", tutorialType.ToString())
                };
                // A null or empty languageId leaves the parameter out instead of sending an empty
                // value.
                if (!string.IsNullOrEmpty(languageId))
                {
                    parameters.Add(new KeyValuePair<string, string>("languageId", languageId));
                }

                var src = await this.GetAsync<IEnumerable<UserTutorialModel>>(
                              GlobalConstants.Api.UserTutorials,
                              priority,
                              parameters).ConfigureAwait(false);
                // A null response skips all status handling, so the caller gets an empty sequence.
                if (src != null)
                {
                    if (src.StatusCode == HttpStatusCode.OK)
                    {
                        result = src.Value;
                    }
                    else if (src.StatusCode == HttpStatusCode.NotAcceptable)
                    {
                        // Thrown inside the try block, so the catch below logs it before it
                        // propagates.
                        throw new DormevelLanguageIsNotSupportedException(AppStrings.Error_LanguageIsNotSupported);
                    }
                    else
                    {
                        // Any other status goes to the shared BaseService handler; if that
                        // returns, result stays null.
                        this.ProccessUnexpectedErrors(src.Error);
                    }
                }
            }
            catch (Exception x)
            {
                // The bare throw that follows keeps the original exception and its stack trace.
                this.Logger.Error(this.Caller + ".GetUserTuttorials()", x.Message, x.InnerException);
                throw;
            }

            // An OK response with a null body also ends up as an empty sequence.
            return result ?? Enumerable.Empty<UserTutorialModel>();
        }

        public async Task<UserTutorialModel> GetUpdatedUserTutorial(
            RequestPriority priority,
            TutorialType tutorialType,
            string languageId,
            int hash)
        {
            UserTutorialModel result = null;
            try
            {
                // Builds the path by appending to the base constant: with languageId "en" and hash
                // 42, the tail is the type's enum name followed by /en/42. A null languageId
                // appends nothing and leaves an empty segment (Type//42).
                var sb = new System.Text.StringBuilder();

                sb.Append(GlobalConstants.Api.UpdatedUserTutorial);
                sb.Append(tutorialType);
                sb.Append("/");
                sb.Append(languageId);
                sb.Append("/");
                sb.Append(hash);

                var src = await this
                    .GetAsync<UserTutorialModel>(sb.ToString(), priority)
                    .ConfigureAwait(false);
                if (src != null)
                {
                    switch (src.StatusCode)
                    {
                        case HttpStatusCode.OK:
                            result = src.Value;
                            break;
                        case HttpStatusCode.BadRequest:
                            // 400 gets a fixed message rather than the server's error text.
                            throw new DormevelBadRequestException("Tutorial type and Language Id should be definded");
                        case HttpStatusCode.NotAcceptable:
                            throw new DormevelLanguageIsNotSupportedException(AppStrings.Error_LanguageIsNotSupported);
                        default:
                            // If the shared handler returns without throwing, result stays null.
                            ProccessUnexpectedErrors(src.Error);
                            break;
                    }
                }
            }
            catch (Exception x)
            {
                this.Logger.Error(this.Caller + ".GetUpdatedUserTutorial()", x.Message, x.InnerException);
                throw;
            }

            // Null after a null response or an unexpected status whose handler returned.
            return result;
        }
    }
}
