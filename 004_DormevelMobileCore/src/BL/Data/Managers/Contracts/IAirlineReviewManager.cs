using System.Collections.Generic;
using BRIRIBEX.Web.Models.MobileContent.UserTutorial;
using BRIRIBEX.Web.Models.SurveyModels;
using BRIRIBEX.MiscModels.Surveys;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.AirlineReview;

namespace Dormevel.Mobile.Core.BL.Data.Managers.Contracts
{
    /// <summary>
    /// Local cache of airline review surveys.
    /// </summary>
    public interface IAirlineReviewManager
    {
        /// <summary>
        /// Returns all <see cref="BRIRIBEX.Web.Models.SurveyModels.SurveyModel"/> from Database
        /// </summary>
        /// <returns>All <see cref="BRIRIBEX.Web.Models.SurveyModels.SurveyModel"/></returns>
        List<SurveyViewModel> GetAll();

        List<SurveyViewModel> GetAll(SurveyTypeEnum type);

        SurveyViewModel Get(string surveyId);

        /// <summary>
        /// Returns the currently active review survey.
        /// </summary>
        SurveyViewModel GetActiveReview();

        /// <summary>
        /// Create or update local airline review cache for specified survey type,
        /// </summary>
        /// <returns><c>false</c> - if none of the surveys were created or updated, 
        ///          <c>true</c> - if any survey was created or updated locaally</returns>
        bool UpdateEntity(IEnumerable<SurveyModel> surveys, SurveyTypeEnum surveyType);

        /// <summary>
        /// Tells whether the airline review is being shown for the first time.
        /// </summary>
        bool IsAirlineReviewShownFirstTime();

        void HandleNoThanksClicked();
    }
}
