/*
 * Fetches survey definitions of one survey type from the remote API and turns the HTTP result into
 * a list or an exception. GetSurveys builds the request path from its arguments and sends it
 * through the inherited GetAsync at the caller's priority. It then switches on the status code: OK
 * copies the models into the returned list, BadRequest raises an undefined-survey-type error, and
 * any other status goes to the inherited ProccessUnexpectedErrors. The list starts empty, so a
 * null response, or an unmapped status that does not throw, yields an empty sequence rather than
 * null.
 */
namespace Dormevel.Mobile.Core.SL.Services
{
    using System.Threading.Tasks;
    using System.Collections.Generic;

    using Dormevel.Mobile.Core.Utils.Logger.Contracts;
    using Dormevel.Mobile.Core.BL.Auth.Contracts;
    using Dormevel.Mobile.Core.SL.Services.Contracts;
    using Dormevel.Mobile.Core.Utils.WebClient.Contracts;
    using Dormevel.Mobile.Core.Utils.WebClient.Responses;
    using Dormevel.Mobile.Core.Resources;
    using Dormevel.Mobile.Core.SL.Exceptions;
    using System;
    using System.Net;
    using System.Text;
    using BRIRIBEX.Web.Models.SurveyModels;
    using BRIRIBEX.MiscModels.Surveys;
    using Dormevel.Mobile.Core.Utils.WebClient;

    public sealed class AirlineReviewService : BaseService, IAirlineReviewService
    {
        public AirlineReviewService(IRestClient restClient, IAuthenticationManager authManager, ILogger logger) : base(restClient, authManager, logger)
        {
            // Caller is set to the plain class name as a string.
            this.Caller = "AirlineReviewService";
        }

        public async Task<IEnumerable<SurveyModel>> GetSurveys(SurveyTypeEnum surveyType, RequestPriority priority, System.DateTime? date = null, bool activeOnly = true)
        {
            List<SurveyModel> result = new List<SurveyModel>();

            StringBuilder urlBuilder = new StringBuilder();

            urlBuilder.Append(GlobalConstants.Api.Surveys);
            urlBuilder.Append(surveyType);
            urlBuilder.Append("/");
            // A null date leaves an empty segment, giving a path of the form Surveys + type + "//"
            // + activeOnly. A supplied date keeps only its date part and is written in round-trip
            // "O" form. The enum and the bool are appended by name, for example "True".
            urlBuilder.Append(date?.Date.ToString("O") ?? string.Empty);
            urlBuilder.Append("/");
            urlBuilder.Append(activeOnly);

            ResultResponse<IEnumerable<SurveyModel>> surveyResult = await this.GetAsync<IEnumerable<SurveyModel>>(urlBuilder.ToString(), priority).ConfigureAwait(false);

            if (surveyResult != null)
            {
                switch (surveyResult.StatusCode)
                {
                    case HttpStatusCode.OK:
                        result.AddRange(surveyResult.Value);
                        Logger.Debug("AirlineReviewService.GetSurveys()", string.Format("Received {0} Survey Models", result.Count));
                        break;
                    case HttpStatusCode.BadRequest:
                        throw new DormevelBadRequestException(AppStrings.Error_AirlineReview_UndefinedSurveyType);
                    default:
                        ProccessUnexpectedErrors(surveyResult.Error);
                        break;
                }
            }

            return result;
        }
    }
}
