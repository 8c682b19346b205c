using System.Collections.Generic;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.AirlineReview;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order;
using Dormevel.Mobile.Core.BL.Data.Models;

namespace Dormevel.Mobile.Core.AL.AirlineReview.Contracts
{
    /// <summary>
    /// The wizard must be initialised before navigating. force re-initialises it, and
    /// previousSurveyFeedback restores earlier answers.
    /// </summary>
    public interface IAirlineReviewWizard
    {
        int TotalQuestions { get; }

        int CurrentQuestionNumber { get; }

        bool IsLastQuestion { get; }

        bool IsFirstQuestion { get; }

        bool IsExperienceFinished { get; }

        /// <summary>
        /// Return review progress in percents
        /// </summary>
        /// <returns></returns>
        float ReviewProgressInPercents { get; }

        SurveyViewModel Survey { get; }

        QuestionViewModel CurrentQuestion { get; }

        void Initialize(string orderId, string sectorId, Account currentUser, SurveyViewModel survey, bool isPostFlight, SurveyStatViewModel previousSurveyFeedback = null, bool force = false);

        /// <summary>
        /// GetNextQuestion records the given answers for the current question before moving on.
        /// </summary>
        QuestionViewModel GetNextQuestion(UserAnswerViewModel[] answers);

        QuestionViewModel GetPrevQuestion();

        SurveyStatViewModel CollectUserFeedback();

        /// <summary>
        /// Filter all available and checked answers of user. If no checked answers, return NU if exists
        /// </summary>
        /// <param name="questionId">The question id</param>
        /// <returns></returns>
        UserAnswerViewModel[] GetUserAnswers(string questionId);

        IEnumerable<QuestionCategoryViewModel> GetAllPossibleCategories();

        void SetAnswersForCurrentQuestion(UserAnswerViewModel[] pickedAnswers);

        OrderAirItinerarySectorViewModel GetSector();
    }
}
