/*
 * Runs a step-by-step airline review for one order sector. Initialize checks its inputs and builds
 * the main question list from the survey categories that suit the sector. It removes questions
 * barred by cabin, flight length or sector position, and can rebuild progress from earlier
 * feedback. GetNextQuestion and GetPrevQuestion then move through that list, follow answer
 * branches and keep visited questions on a stack. SaveAnswers stores answers by question id,
 * replacing earlier answers and dropping answers on branches that are no longer taken.
 * CollectUserFeedback turns the stored answers into a SurveyStatViewModel; Initialize must run
 * before any navigation or collection call.
 */
using BRIRIBEX.MiscModels.Surveys;
using BRIRIBEX.Web.Models.Enums;
using Dormevel.Mobile.Core.AL.AirlineReview.Contracts;
using Dormevel.Mobile.Core.AL.AirlineReview.Extensions;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.AirlineReview;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Extension;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.AL.AirlineReview
{
    public class AirlineReviewWizard : IAirlineReviewWizard
    {
	    private string _orderId;
	    private string _sectorId;
	    private ILogger _log;
	    /// <summary>
	    /// Visited questions, with the newest predecessor of CurrentQuestion on top; its depth
	    /// gives CurrentQuestionNumber.
	    /// </summary>
	    private Stack<QuestionViewModel> _questionStack;
	    /// <summary>
	    /// Answers keyed by question ExternalId; a key counts as answered in the finished checks
	    /// even when its list is empty.
	    /// </summary>
	    private Dictionary<string, List<UserAnswerViewModel>> _userAnswers;
	    /// <summary>
	    /// Position in _questionsToAnswer used for linear steps; it can reach -1 after
	    /// GetPrevQuestion, so the next increment lands on index 0.
	    /// </summary>
	    private int _questionCategoryIndex;
	    private SurveyStatViewModel _surveyResults;
	    private IEnumerable<QuestionViewModel> _allPossibleQuestions;
	    /// <summary>
	    /// Questions of each selected category, used only when earlier feedback is replayed.
	    /// </summary>
	    private Dictionary<QuestionCategoryViewModel, QuestionViewModel[]> _allPossibleQuestionsInCategory;
	    /// <summary>
	    /// Main ordered sequence of allowed questions; branch-only targets outside it are reached
	    /// through answers.
	    /// </summary>
	    private QuestionViewModel[] _questionsToAnswer;
	    private Account _currentUserInfo;
	    private IOrderManager _orderManager;
	    /// <summary>
	    /// Questions filtered out for this sector; branch targets are checked against this list
	    /// before they are followed.
	    /// </summary>
	    private QuestionViewModel[] _prohibitedQuestions;

        /// <summary>
        /// Both sides are recomputed from the stack on every read.
        /// </summary>
        public bool IsLastQuestion => CurrentQuestionNumber == TotalQuestions;
	    public bool IsFirstQuestion => CurrentQuestionNumber == 1;
	    public bool IsExperienceFinished => _surveyResults.IsExperienceFinished;

	    public int TotalQuestions => GetTotalQuestions();

	    public int CurrentQuestionNumber => GetCurrentQuestionNumber();

	    public float ReviewProgressInPercents => GetReviewProgress();

        public SurveyViewModel Survey { get; set; }
	    public QuestionViewModel CurrentQuestion { get; protected set; }
	    protected SurveyStatViewModel UserFeedback { get; set; }
	    public bool IsPostFlight { get; protected set; }
	    public bool Initialized { get; private set; }

        /// <summary>
        /// ResetState gives every collection a non-null value before Initialize; Initialized stays
        /// false.
        /// </summary>
        public AirlineReviewWizard(ILogger log, IOrderManager orderManager)
	    {
		    _log = log;
		    _orderManager = orderManager;
		    ResetState();
	    }

        public void Initialize(string orderId, string sectorId, Account currentUser, SurveyViewModel survey, bool isPostFlight, SurveyStatViewModel previousSurveyFeedback = null, bool force = false)
	    {
		    const string className = "AirlineReviewWizard.Initialize()";

		    if (string.IsNullOrEmpty(orderId))
		    {
			    throw new ArgumentNullException(nameof(orderId));
		    }

		    if (string.IsNullOrEmpty(sectorId))
		    {
			    throw new ArgumentNullException(nameof(sectorId));
		    }

		    if (currentUser == null)
		    {
			    throw new ArgumentNullException(nameof(currentUser));
		    }

		    if (currentUser.UserProfile.UserInfo == null)
		    {
			    throw new NotSupportedException($"{nameof(currentUser)}.{nameof(currentUser.UserProfile.UserInfo)} is null and such a state is not possible to continue with");
		    }

		    if (survey == null)
		    {
			    throw new ArgumentNullException(nameof(survey));
		    }

		    if (string.IsNullOrEmpty(survey.ExternalId))
		    {
			    throw new NotSupportedException($"{nameof(survey)}.{nameof(survey.ExternalId)} is null or empty and such a state is not possible to continue with");
		    }

		    if (survey.Categories == null)
		    {
			    throw new NotSupportedException($"{nameof(survey)}.{nameof(survey.Categories)} is null and such a state is not possible to continue with");
            }

            // Validation runs first, so bad arguments throw even when the same sector is already
            // loaded; with the same sector and no force, the current state is kept as it is.
            if (IsReinitializationNeeded(sectorId, force))
            {
                Initialized = false;
            }
            else
            {
                _log.Debug(className, $"Wizard is already initialized for sector: {sectorId}. Return.");
                return;
            }

		    _orderId = orderId;
		    _sectorId = sectorId;
		    _currentUserInfo = currentUser;
		    IsPostFlight = isPostFlight;
		    Survey = survey;
		    UserFeedback = previousSurveyFeedback;
		    // Clears collections before they are rebuilt; ExpandAllQuestions must follow this,
		    // because ResetState replaces _allPossibleQuestions with an empty list.
		    ResetState();
		    CombineQuestionsFromCategories();
		    ExpandAllQuestions();

		    if (previousSurveyFeedback != null)
		    {
			    RestoreFeedbackResults();
		    }

		    if (!_questionsToAnswer.Any())
		    {
				throw new Exception("There is no review for post flight");
		    }

		    // SetCurrentQuestion picks the resume point, then the linear index is aligned with it.
		    SetCurrentQuestion();
		    SetProperIndexInsideSurvey(CurrentQuestion);
		    Initialized = true;
		}

		/// <summary>
		/// Stores the answers, then chooses the next question from the answer branch or the next
		/// index and pushes the old current question. If nothing follows, the current question is
		/// returned unchanged.
		/// </summary>
		public QuestionViewModel GetNextQuestion(UserAnswerViewModel[] answers)
	    {
		    QuestionViewModel next = null;

		    SaveAnswers(CurrentQuestion.ExternalId, answers);

		    if (answers == null || !answers.Any())
		    {
			    if (CurrentQuestion.IsRequired)
			    {
				    throw new DormevelException("Answer is required for this question and it can not be continue.");
			    }
			    // With no answer, a branch is followed only when every option leads to the same
			    // target and that target is neither in the main list nor prohibited. Options with
			    // no target collapse to null, which falls back to the next index.
			    var postAnswers = CurrentQuestion.Answers.Select(p => p.NextQuestion).Distinct().ToArray();
			    var possibleNext = postAnswers.Count() == 1 ? postAnswers.FirstOrDefault() : null;
			    if (possibleNext != null && !_questionsToAnswer.Any (p => p.ExternalId.Equals(possibleNext.ExternalId)) 
				    && !_prohibitedQuestions.Any(q => q.ExternalId.Equals(possibleNext.ExternalId)))
			    {
				    next = possibleNext;
			    }
			    else if (_questionsToAnswer.Count() > _questionCategoryIndex + 1)
			    {
				    next = _questionsToAnswer[++_questionCategoryIndex];
				}
		    }
		    else
		    {
			    var firstAnswer = answers.First();
			    if (firstAnswer.Answer.NextQuestion != null 
					&& !_prohibitedQuestions.Any(q => q.ExternalId.Equals(firstAnswer.Answer.NextQuestion.ExternalId)))
			    {
				    // The first answer decides the branch. When its target is already in the main
				    // list, the code advances the index by one instead of jumping; for example,
				    // from index 2 with a target at index 5 it moves to index 3.
				    next = firstAnswer.Answer.NextQuestion;
				    if (next != null && _questionsToAnswer.Any(q => q.ExternalId == next.ExternalId))
				    {
					    next = _questionsToAnswer[++_questionCategoryIndex];
				    }
			    }
			    else if (_questionsToAnswer.ElementAtOrDefault(_questionCategoryIndex + 1) != null)
			    {
				    next = _questionsToAnswer[++_questionCategoryIndex];
			    }
		    }
		    
		    if (next != null)
		    {
			    // Pushing is skipped when the target is already on the stack, so a question that
			    // is reached again is not stacked twice.
			    if (!_questionStack.Contains(next))
			    {
				    _questionStack.Push(CurrentQuestion);
			    }
			    CurrentQuestion = next;
		    }

		    return CurrentQuestion;
		}

		/// <summary>
		/// Pops the previous question when one exists, then realigns the index. If neither it nor
		/// any stacked question is in the main list, the index drops from 0 to -1.
		/// </summary>
		public QuestionViewModel GetPrevQuestion()
		{
			if (_questionStack.Any())
			{
				CurrentQuestion = _questionStack.Pop();
			}
			if (!SetProperIndexInsideSurvey(CurrentQuestion))
			{
				_questionCategoryIndex--;
			}

			return CurrentQuestion;
		}
		#region get

		public QuestionViewModel[] GetAllQuestionsToAnswer()
	    {
		    return _questionsToAnswer.ToArray();
	    }

	    /// <summary>
	    /// Returns only the survey categories that still own at least one question in the main
	    /// list.
	    /// </summary>
	    public IEnumerable<QuestionCategoryViewModel> GetAllPossibleCategories()
	    {
		    if (_questionsToAnswer == null || !_questionsToAnswer.Any())
		    {
			    throw new DormevelException("AirlineReviewWizard is not initialized or there is not review in database");
		    }

		    return Survey.Categories
				.Where(p => _questionsToAnswer.Any(q => q.CategoryId.Equals(p.ExternalId)));
		}

		public void SetAnswersForCurrentQuestion(UserAnswerViewModel[] pickedAnswers)
	    {
		    SaveAnswers(CurrentQuestion.ExternalId, pickedAnswers);
	    }

	    /// <summary>
	    /// Returns a copy, or an empty array for an empty or unknown id.
	    /// </summary>
	    public UserAnswerViewModel[] GetUserAnswers(string questionId)
	    {
		    if (!string.IsNullOrEmpty(questionId) && _userAnswers.ContainsKey(questionId))
		    {
			    return _userAnswers[questionId].ToArray();
		    }

		    return new UserAnswerViewModel[] { };
	    }

	    /// <summary>
	    /// Walks every expanded question, so answers on branches are included. Multiple-choice
	    /// questions contribute all their answers; other questions contribute only the first.
	    /// </summary>
	    public SurveyStatViewModel CollectUserFeedback()
	    {
		    const string className = "AirlineReviewWizard.CollectUserFeedback()";
		    var answers = new List<UserAnswerViewModel>();

		    foreach (var question in _allPossibleQuestions)
		    {
			    List<UserAnswerViewModel> questionAnswers;
			    if (_userAnswers.ContainsKey(question.ExternalId))
			    {
				    questionAnswers = _userAnswers[question.ExternalId];
			    }
			    else
			    {
				    questionAnswers = null;
				    _log.Debug(className, $"User did not answer question {question.ExternalId}");
				}

				if (questionAnswers != null)
				{
					if (question.QuestionType == QuestionTypeEnum.MultipleChoice)
					{
						answers.AddRange(questionAnswers);
					}
					else if (questionAnswers.Any())
					{
						answers.Add(questionAnswers[0]);
					}
				}
		    }

			// With earlier feedback, that same object passed to Initialize is updated, and its
			// order, sector and survey ids are kept.
			if (UserFeedback != null)
			{
				_surveyResults = UserFeedback;
			}
			else
			{
				_surveyResults.OrderId = _orderId;
				_surveyResults.SectorId = _sectorId;
				_surveyResults.SurveyId = Survey.ExternalId;
			}
		    _surveyResults.UserId = _currentUserInfo.UserProfile.UserInfo.UserID;
		    _surveyResults.LanguageId = _currentUserInfo.UserProfile.UserInfo.LanguageId;
		    _surveyResults.SurveyStatAnswers = answers.ToArray();
		    // Finished means every main-list question has a key; for example, with 8 questions and
		    // 7 keys it is false.
		    _surveyResults.IsExperienceFinished = _questionsToAnswer.All(p => _userAnswers.Any(s => s.Key.Equals(p.ExternalId)));
		    var postFlightCategory = Survey.Categories.FirstOrDefault(p => p.CategoryType.HasFlag(QuestionCategoryTypeEnum.PostFlight));
		    // This is true only in post-flight mode, and then when either no post-flight question
		    // remains in the main list or every allowed question of the post-flight category has an entry.
		    _surveyResults.IsPostFlightFinished =
			    IsPostFlight &&
			    (!_questionsToAnswer.Any(p => p.CategoryId.Equals(postFlightCategory?.ExternalId)) ||
				postFlightCategory?.Questions.Where(p => !_prohibitedQuestions.Any(q => q.ExternalId == p.ExternalId)).All(p => _userAnswers.Any(s => s.Key.Equals(p.ExternalId))) == true);
		    return _surveyResults;
	    }

	    /// <summary>
	    /// Yields null when the order, its Air part or the sector is missing, instead of throwing
	    /// as CombineQuestionsFromCategories does.
	    /// </summary>
	    public OrderAirItinerarySectorViewModel GetSector()
	    {
		    var order = _orderManager.Get(_orderId);
		    var air = order?.Air;
		    var sector = air?.SectorsBest?.FirstOrDefault(s => s.SectorId == _sectorId);
		    return sector;
	    }
	    
		#endregion get
		#region private

	    private bool IsReinitializationNeeded(string sectorId, bool force)
	    {
		    // _sectorId is null until the first Initialize, so any non-empty sector triggers a
		    // full setup.
		    return force || sectorId != _sectorId;
		}

		/// <summary>
		/// Replays one category from its first question. Each question is pushed unless it is
		/// already on the stack or prohibited. A recorded answer leads to its branch target; an
		/// unanswered question moves on in the array. The walk ends with true at the question of
		/// the last recorded answer, or with false when an answer has no target.
		/// </summary>
		private bool MapAnswersInCategory(QuestionCategoryViewModel category, QuestionViewModel[] questions)
	    {
		    var className = $"Category: {category.ExternalId}, Questions: {questions.Count()}";

		    // The last answer is taken by array order, not by date. With no answers the method
		    // returns true at once and pushes nothing.
		    var lastAnswer = UserFeedback.SurveyStatAnswers.LastOrDefault();
		    var lastQuestionReached = lastAnswer == null;

		    _log.Debug(className, $"Mapping for category started. Last question reached: {lastQuestionReached}, Last question: {(lastAnswer?.Answer.QuestionId.ToString() ?? "Not found")}");

		    // An array gives a non-generic enumerator, so Current must be cast.
		    var queue = questions.GetEnumerator();
		    var question = queue.MoveNext() ? (QuestionViewModel) queue.Current : null;

		    while (!lastQuestionReached && question != null)
		    {
				_log.Debug(className, $"Question: {question}");
				if (!_questionStack.Any(s => s.ExternalId == question.ExternalId))
				{
					if (!_prohibitedQuestions.Any(q => q.ExternalId == question.ExternalId))
					{
						_questionStack.Push(question);
					}
				}

				var answer = UserFeedback.SurveyStatAnswers.FirstOrDefault(a => a.Answer.QuestionId == question.ExternalId);
			    if (answer == null)
			    {
					question = queue.MoveNext() ? queue.Current as QuestionViewModel : null;
					continue;
			    }

			    // The question of the last answer was pushed above, so it ends on the stack top
			    // and SetCurrentQuestion resumes at it.
			    if (answer.Answer.QuestionId == lastAnswer.Answer.QuestionId)
			    {
					lastQuestionReached = true;
				    question = null;
					continue;
			    }

				var nextQuestionId = answer.Answer.NextQuestion?.ExternalId;
				question = nextQuestionId == null
				    ? null
				    : _allPossibleQuestions.FirstOrDefault(q => q.ExternalId == nextQuestionId);
			}

		    _log.Debug(className, $"Mapping for category finished. Last question reached: {lastQuestionReached}");
		    return lastQuestionReached;
	    }

	    /// <summary>
	    /// Rebuilds the stack category by category and stops at the first category that reaches the
	    /// last answer. It then refills the answers in posting-date order, so several answers for
	    /// one question keep their time order.
	    /// </summary>
	    private void RestoreFeedbackResults()
	    {
			_userAnswers.Clear();
		    _questionStack.Clear();

			foreach (var category in _allPossibleQuestionsInCategory.Keys)
			{
			    var lastQuestionReached = MapAnswersInCategory(category, _allPossibleQuestionsInCategory[category]);

				if (lastQuestionReached)
				{
					break;
				}
			}

		    foreach (var answer in UserFeedback.SurveyStatAnswers.OrderBy(a => a.DatePostedUtc))
		    {
				var questionId = answer.Answer.QuestionId;

				if (questionId == null)
				{
					continue;
				}

				if (!_userAnswers.ContainsKey(questionId))
				{
					_userAnswers.Add(questionId, new List<UserAnswerViewModel>());
				}

				_userAnswers[questionId].Add(answer);
			}

		    _surveyResults.IsExperienceFinished = _questionsToAnswer.All(p => _userAnswers.Any(s => s.Key.Equals(p.ExternalId)));
		}

	    /// <summary>
	    /// Finds the current question in the main list. If it is a branch question, the stack is
	    /// searched from its top for the nearest main-list question. The index is set to that
	    /// question's position and the method returns true; otherwise the index becomes 0 and it
	    /// returns false.
	    /// </summary>
	    private bool SetProperIndexInsideSurvey(QuestionViewModel currentQuestion)
	    {
		    var q = _questionsToAnswer.FirstOrDefault(p => p.ExternalId == currentQuestion.ExternalId);
		    if (q == null)
		    {
			    // Reverse yields bottom-first order; pushing it again rebuilds the same order, so
			    // Pop returns the most recent question first.
			    var tmpStack = new Stack<QuestionViewModel>(_questionStack.Reverse());

				while (tmpStack.Count > 0 && q == null)
				{
					var question = tmpStack.Pop();
					q = _questionsToAnswer.FirstOrDefault(p => p.ExternalId == question.ExternalId);
				}
			}

		    if (q != null)
		    {
				int i = 0;
				foreach (var question in _questionsToAnswer)
				{
					if (question == q)
					{
						break;
					}

					i++;
				}

				_questionCategoryIndex = i;
				return true;
			}

			_questionCategoryIndex = 0;
		    return false;
	    }

	    private void SetCurrentQuestion()
		{
			// Starts at the first question when nothing was restored or the earlier feedback is
			// already finished for the current mode; otherwise resumes at the stacked top.
			if (_questionStack.Count == 0 || (UserFeedback != null && (IsPostFlight ? UserFeedback.IsPostFlightFinished : UserFeedback.IsExperienceFinished)))
			{
				CurrentQuestion = _questionsToAnswer.First();
				_questionStack.Clear();
				return;
			}

			CurrentQuestion = _questionStack.Pop();
		}

		private int GetCurrentQuestionNumber()
	    {
		    return _questionStack.Count + 1;
	    }

		/// <summary>
		/// Adds the branch questions on the stack, and the current one, to the main list count. For
		/// example, 10 main questions plus 2 stacked branch questions gives 12.
		/// </summary>
		private int GetTotalQuestions()
	    {
		    var count = _questionsToAnswer.Count();
		    var tmpStack = new Stack<QuestionViewModel>(_questionStack);

		    if (!tmpStack.Any(q => q.ExternalId == CurrentQuestion.ExternalId))
		    {
			    tmpStack.Push(CurrentQuestion);
		    }

			while (tmpStack.Count > 0)
			{
				var answeredQuestion = tmpStack.Pop();
				if (!_questionsToAnswer.Any(q => q.ExternalId == answeredQuestion.ExternalId))
				{
					count++;
				}
			}

		    return count;
	    }

		private float GetReviewProgress()
	    {
		    // For question 4 of 12 this gives 3 / 12 * 100 = 25.
		    var percentage = (double) (CurrentQuestionNumber - 1) / TotalQuestions * 100;
			_log.Debug($"{nameof(AirlineReviewWizard)}.{nameof(GetReviewProgress)}()", $"{ percentage.ToString("F") } ({ CurrentQuestionNumber }/{ TotalQuestions })");
		    return (float) percentage;
		}

		/// <summary>
		/// Builds a category mask from the sector. HasFlag keeps a category only when all its type
		/// bits are in the mask; OnFlight is always set, FirstFlightLeg is added for sector index 0
		/// and IfDelayed for delays past the trigger.
		/// </summary>
		private void CombineQuestionsFromCategories()
		{
            var order = _orderManager.Get(_orderId);
			if (order == null)
			{
				throw new DormevelNotFoundException(string.Format(AppStrings.Error_Order_NotFound, _orderId));
			}

			var sector = order.Air.SectorsBest.FirstOrDefault(s => s.SectorId == _sectorId);
			if (sector == null)
			{
				throw new DormevelNotFoundException(string.Format(AppStrings.Error_Sector_NotFound, _sectorId));
			}

			var categories = QuestionCategoryTypeEnum.OnFlight;

		    // && binds tighter than ||, so either a departure delay or an arrival delay past the
		    // trigger qualifies.
		    var isEligibleForDelayedFlightSurvey =
				 sector.ActualStatuses.IsOneOf(FlightStatusTypeEnum.DepartureDelay) 
				 && sector.IsDepartureDelayedFor(GlobalConstants.FlightSpecific.DelayedFlightTriggerForReview)
		         || sector.ActualStatuses.IsOneOf(FlightStatusTypeEnum.ArrivalDelay)
				 && sector.IsArrivalDelayedFor(GlobalConstants.FlightSpecific.DelayedFlightTriggerForReview);

            if (sector.SectorIndex == 0)
			{
				categories |= QuestionCategoryTypeEnum.FirstFlightLeg;
			}

		    if (isEligibleForDelayedFlightSurvey)
		    {
				categories |= QuestionCategoryTypeEnum.IfDelayed;
			}

			_allPossibleQuestionsInCategory = Survey.Categories
				.Where(c => categories.HasFlag(c.CategoryType))
				.ToDictionary(d => d, d => d.Questions.ToArray());

			_questionsToAnswer = Survey.Categories
				.Where(c => categories.HasFlag(c.CategoryType))
				.SelectMany(c => c.Questions).ToArray();

			if (IsPostFlight)
			{
			    var postFlightCategory = Survey.Categories.FirstOrDefault(c => c.CategoryType.HasFlag(QuestionCategoryTypeEnum.PostFlight));

				if (postFlightCategory == null)
				{
					_log.Debug(nameof(AirlineReviewWizard) + "." + nameof(CombineQuestionsFromCategories) + "()", " There is no post flight category in Survey");
				}
				else
				{
					_allPossibleQuestionsInCategory.Add(postFlightCategory, postFlightCategory.Questions.ToArray());
					// Union appends the questions of every post-flight category without
					// duplicates, while only the first such category enters the per-category map.
					_questionsToAnswer = _questionsToAnswer
						.Union(Survey.Categories.Where(c => c.CategoryType.HasFlag(QuestionCategoryTypeEnum.PostFlight)).SelectMany(p => p.Questions))
						.ToArray();
				}
			}

			var flightCabin = sector.FlightCabinType;
			var flightDuration = sector.FlightDurationHours;
			// A sector counts as last when no sector follows or an airport change is needed.
			var isLast = !sector.IsNotLastSector || sector.IsAirportChangeRequired;
			var prohibitedQuestions = new List<QuestionViewModel>();

			if (flightDuration < 4)
			{
				prohibitedQuestions.AddRange(_questionsToAnswer
					.Where(q => q.ShowType == ShowTypeEnum.FlightDuration));

				if (flightCabin == AircraftCabinEnum.EconomyClass || flightCabin == AircraftCabinEnum.PremimumEconomyClass)
				{
					// HasFlag with the combined value needs all three bits, so only questions
					// marked for both economy cabins and duration are removed here.
					prohibitedQuestions.AddRange(_questionsToAnswer
						.Where(q => q.ShowType.HasFlag(
							ShowTypeEnum.EconomyClass |
							ShowTypeEnum.PremimumEconomyClass |
							ShowTypeEnum.FlightDuration)));
				}
			}

			if (!isLast)
			{
				prohibitedQuestions.AddRange(_questionsToAnswer
					.Where(q => q.ShowType.HasFlag(ShowTypeEnum.AirportChange) || q.ShowType.HasFlag(ShowTypeEnum.LastFlight)));
			}

			if (flightCabin != AircraftCabinEnum.BusinessClass && flightCabin != AircraftCabinEnum.FirstClass)
			{
				prohibitedQuestions.AddRange(_questionsToAnswer
					.Where(q => q.ShowType.HasFlag(ShowTypeEnum.BusinessClass) || q.ShowType.HasFlag(ShowTypeEnum.FirstClass)));
			}

			_prohibitedQuestions = prohibitedQuestions.ToArray();
			// Except also removes duplicates, both from repeated prohibitions and from the main
			// list itself.
			_questionsToAnswer = _questionsToAnswer.Except(_prohibitedQuestions).ToArray();
		}

		/// <summary>
		/// Null answers are ignored. Each answer is stamped with the user and the UTC time, and the
		/// stored list is replaced. When a previous entry exists and new answers are given, answers
		/// on the old branch are pruned first.
		/// </summary>
		private void SaveAnswers(string questionId, UserAnswerViewModel[] answers)
		{
			if (answers == null)
			{
				return;
			}

			foreach (var answer in answers)
			{
				answer.ChangedBy = _currentUserInfo.UserProfile.UserInfo.UserID;
				answer.DatePostedUtc = DateTime.UtcNow;
			}

		    if (_userAnswers.ContainsKey(questionId))
		    {
				if (answers.Any())
				{
					RemoveRedundantBranchesIfAny(questionId, answers.First().Answer.NextQuestion == null ? null : answers.First().Answer.NextQuestion.ExternalId);
				}
				_userAnswers.Remove(questionId);
		    }

		    _userAnswers.Add(questionId, answers.ToList());
		}

		/// <summary>
		/// Acts only on branching questions that already have an answer, and starts from that old
		/// first answer.
		/// </summary>
		private void RemoveRedundantBranchesIfAny(string currentQuestionId, string nextQuestionId)
		{
			var possibleQuestion = _allPossibleQuestions.FirstOrDefault(q => q.ExternalId == currentQuestionId);
			var hasBranching = possibleQuestion != null && possibleQuestion.HasBranching();
			if (!hasBranching)
			{
				return;
			}

			var currrentUserAnswers = _userAnswers.ContainsKey(currentQuestionId)
				? _userAnswers[currentQuestionId]
				: new List<UserAnswerViewModel>();
			var oldAnswer = currrentUserAnswers.Any()
				? currrentUserAnswers.First()
				: null;

			if (oldAnswer == null)
			{
				return;
			}

			RemoveRedundantAnswers(oldAnswer, nextQuestionId);
		}

		/// <summary>
		/// Follows the old answers' targets while they differ from the new target, then removes
		/// entries from the deepest question back. For example, Q1 led to Q2 and Q2 to Q3; a new
		/// answer to Q5 removes Q3, then Q2, then Q1.
		/// </summary>
		private void RemoveRedundantAnswers(UserAnswerViewModel answer, string nextQuestionId)
		{
			var questionId = answer.Answer.QuestionId;
			if (_userAnswers.ContainsKey(questionId))
			{
				var userAnswerForQuestion = _userAnswers[questionId].Any() ? _userAnswers[questionId].First() : null;
				if (userAnswerForQuestion != null
					&& userAnswerForQuestion.Answer.NextQuestion != null
					&& userAnswerForQuestion.Answer.NextQuestion.ExternalId != nextQuestionId)
				{
					var lastUserAnswerInBranch = _userAnswers.ContainsKey(userAnswerForQuestion.Answer.NextQuestion.ExternalId)
						? _userAnswers[userAnswerForQuestion.Answer.NextQuestion.ExternalId].FirstOrDefault()
						: null;

					if (lastUserAnswerInBranch != null)
					{
						RemoveRedundantAnswers(lastUserAnswerInBranch, nextQuestionId);
					}
				}

				RemovePreviousAnswers(questionId);
			}
		}

	    private void RemovePreviousAnswers(string questionId)
	    {
		    if (_userAnswers.ContainsKey(questionId))
		    {
				_userAnswers.Remove(questionId);
		    }
	    }

	    private void ExpandAllQuestions()
	    {
		    _allPossibleQuestions = Survey.ExpandAllQuestions();
	    }

	    /// <summary>
	    /// Replaces the collections and the result object; the prohibited list, the category map,
	    /// CurrentQuestion and the index are left for Initialize to rebuild.
	    /// </summary>
	    private void ResetState()
	    {
		    _questionStack = new Stack<QuestionViewModel>();
		    _surveyResults = new SurveyStatViewModel();
		    _userAnswers = new Dictionary<string, List<UserAnswerViewModel>>();
		    _allPossibleQuestions = new List<QuestionViewModel>();
		    _questionsToAnswer = new QuestionViewModel[0];
		}

	    #endregion private
	}
}
