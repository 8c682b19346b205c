/*
 * Fetches surveys of one type asynchronously; the date is optional and nullable, and activeOnly
 * defaults to true.
 */
using BRIRIBEX.MiscModels.Surveys;
using BRIRIBEX.Web.Models.SurveyModels;
using Dormevel.Mobile.Core.Utils.WebClient;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Dormevel.Mobile.Core.SL.Services.Contracts
{
    public interface IAirlineReviewService
    {
        Task<IEnumerable<SurveyModel>> GetSurveys(SurveyTypeEnum surveyType, RequestPriority priority, DateTime? date = null, bool activeOnly = true);
    }
}
