/*
 * Returns hard-coded airline-review surveys that are built entirely in memory. Each method creates
 * QuestionModel objects whose answers point at follow-up questions through NextQuestion, then
 * wraps them in two QuestionCategoryModel entries inside one SurveyModel. Questions are created
 * from the end of a chain back to its start, because a question can be named as NextQuestion only
 * after its local variable already holds it. A category's Questions array lists only some of its
 * questions, and the rest can be reached only by following answer links. Nothing is cached, so
 * every call builds a new object graph.
 */
namespace Dormevel.Mobile.Core.AL.AirlineReview {
    using BRIRIBEX.Web.Models.SurveyModels;
    using System.Diagnostics.CodeAnalysis;
    using BRIRIBEX.MiscModels.Surveys;
    using System;

    /// <summary>
    /// The attribute tells code-coverage tools to skip this class, so its long object literals do
    /// not count toward coverage figures.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class ReviewMock {

        /// <summary>
        /// Returns a survey of two categories whose questions branch on yes/no answers. Each call
        /// creates new objects, and LastUpdate is stamped with the UTC time at which each object's
        /// initializer runs, so the timestamps can differ by a few ticks.
        /// </summary>
        public static SurveyModel GetMockSurvey() {
            // The survey's ExternalID and each category's SurveyId use this value, which ties the
            // categories to the returned survey. GetMockNestingSurvey uses the same literal.
            var surveyExternalId = "SURVEY_0";
            // Category ids are plain strings. Every question in a category repeats its category's
            // id in CategoryID.
            var catId1 = "CATEGORY_0";
            var catId2 = "CATEGORY_1";
            // Each question takes this language, while the survey's own LanguageID is written as a
            // separate literal with the same value.
            var language = "en";
            #region category 1 questions

            // This question closes category 1 and is built first because every answer of
            // q3Category1 points here. That variable must be assigned before the q3Category1
            // initializer reads it. None of its answers sets NextQuestion.
            var q4Category1 = new QuestionModel {
                CategoryID = catId1,
                IsRequired = true,
                LanguageId = language,
                ExternalID = "Q.0.3",
                Index = 14,
                Weight = 1,
                LastUpdate = DateTime.UtcNow,
                QuestionType = QuestionTypeEnum.SingleChoice,
                QuestionText = "Were there any hidden fees?",
                Answers = new AnswerModel[] {
                    new AnswerModel   {
                        // These are three single-choice options with Index 0 to 2 and weight 0
                        // each. QuestionId repeats the parent's ExternalID, Q.0.3, as a string
                        // rather than a reference.
                        Weight  = 0,
                        LastUpdate = DateTime.UtcNow,
                        ExternalID = "A.0.3.0",
                        Index = 0,
                        AnswerText = "Yes",
                        QuestionId = "Q.0.3",
                    },
                    new AnswerModel  {
                        Weight  = 0,
                        LastUpdate = DateTime.UtcNow,
                        ExternalID = "A.0.3.1",
                        Index = 1,
                        AnswerText = "No",
                        QuestionId = "Q.0.3",
                    },
                    new AnswerModel  {
                        Weight  = 0,
                        LastUpdate = DateTime.UtcNow,
                        ExternalID = "A.0.3.2",
                        Index = 2,
                        AnswerText = "I don`t know",
                        QuestionId = "Q.0.3",
                    },
                }
            };

            // This rating question has Index 13. All five of its answers lead to q4Category1, so
            // whatever rating is picked, the path continues to the hidden-fees question.
            var q3Category1 = new QuestionModel {
                CategoryID = catId1,
                IsRequired = true,
                LanguageId = language,
                ExternalID = "Q.0.2",
                Index = 13,
                Weight = 1,
                LastUpdate = DateTime.UtcNow,
                QuestionType = QuestionTypeEnum.RatingScale,
                QuestionText = "How you will rate the check-in process?",
                Answers = new AnswerModel[] {
                    new AnswerModel   {
                        // Weights run 0 through 4 in answer order, from the worst wording to the
                        // best. These answers set no Index.
                        Weight  = 0,
                        LastUpdate = DateTime.UtcNow,
                        ExternalID = "A.0.2.0",
                        AnswerText = "It was horrible.",
                        QuestionId = "Q.0.2",
                        NextQuestion = q4Category1,
                    },
                    new AnswerModel   {
                        Weight  = 1,
                        LastUpdate = DateTime.UtcNow,
                        ExternalID = "A.0.2.1",
                        AnswerText = "It was not pleasant at all.",
                        QuestionId = "Q.0.2",
                        NextQuestion = q4Category1,
                    },
                    new AnswerModel   {
                        Weight  = 2,
                        LastUpdate = DateTime.UtcNow,
                        ExternalID = "A.0.2.3",
                        AnswerText = "Not bad.",
                        QuestionId = "Q.0.2",
                        NextQuestion = q4Category1,
                    },
                    new AnswerModel   {
                        Weight  = 3,
                        LastUpdate = DateTime.UtcNow,
                        ExternalID = "A.0.2.4",
                        AnswerText = "It was ok.",
                        QuestionId = "Q.0.2",
                        NextQuestion = q4Category1,
                    },
                    new AnswerModel   {
                        Weight  = 4,
                        LastUpdate = DateTime.UtcNow,
                        ExternalID = "A.0.2.5",
                        AnswerText = "Yes, it was excellent.",
                        QuestionId = "Q.0.2",
                        NextQuestion = q4Category1,
                    },
                }
            };

            // This free-text question is reached only from the No answer of q1Category1. It does
            // not appear in the category's Questions array.
            var q2Category1 = new QuestionModel {
                CategoryID = catId1,
                IsRequired = true,
                LanguageId = language,
                ExternalID = "Q.0.1",
                Index = 12,
                Weight = 1,
                LastUpdate = DateTime.UtcNow,
                QuestionType = QuestionTypeEnum.FreeText,
                QuestionText = "Describe what was wrong on check-in.",
                Answers = new AnswerModel[] {
                    new AnswerModel {
                        // Even a free-text question carries one AnswerModel, here with an empty
                        // AnswerText. Whatever is written, it links on to the rating question
                        // q3Category1.
                        Weight  = 0,
                        LastUpdate = DateTime.UtcNow,
                        ExternalID = "A.0.1.0",
                        AnswerText = string.Empty,
                        QuestionId = "Q.0.1",
                        NextQuestion = q3Category1
                    },
                }
            };

            // This is the entry point of category 1 and the first element of its Questions array.
            // It is declared last because both of its branches refer to questions already built
            // above.
            var q1Category1 = new QuestionModel {
                CategoryID = catId1,
                IsRequired = true,
                LanguageId = language,
                ExternalID = "Q.0.0",
                Index = 11,
                Weight = 1,
                LastUpdate = DateTime.UtcNow,
                QuestionType = QuestionTypeEnum.TrueFalseChoice,
                QuestionText = "Was your check in smooth and easy?",
                Answers = new AnswerModel[] {
                    new AnswerModel  {
                        // Yes (weight 1) skips the free-text question and goes straight to the
                        // rating. No (weight 0, Index 1) detours first. The paths are Yes → Q.0.2
                        // → Q.0.3 and No → Q.0.1 → Q.0.2 → Q.0.3.
                        Weight  = 1,
                        LastUpdate = DateTime.UtcNow,
                        ExternalID = "A.0.0.0",
                        AnswerText = "Yes",
                        QuestionId = "Q.0.0",
                        NextQuestion = q3Category1,
                    },
                    new AnswerModel   {
                        Weight  = 0,
                        LastUpdate = DateTime.UtcNow,
                        ExternalID = "A.0.0.1",
                        Index = 1,
                        AnswerText = "No",
                        QuestionId = "Q.0.0",
                        NextQuestion = q2Category1
                    },
                }
            };
            #endregion

            #region category 2 questions

            // This is the last question of category 2, and every path through that category ends
            // here. Each of its answers sets NextQuestion to null explicitly, so nothing follows
            // it.
            var q4Category2 = new QuestionModel {
                CategoryID =catId2,
                IsRequired = true,
                LanguageId = language,
                ExternalID = "Q.1.4",
                Index = 25,
                Weight = 1,
                LastUpdate = DateTime.UtcNow,
                QuestionType = QuestionTypeEnum.RatingScale,
                QuestionText = "Rate the service",
                Answers = new AnswerModel[] {
                    new AnswerModel   {
                        // These are five rating answers, with Index 0 to 4 and a weight equal to
                        // each answer's Index. The texts go from worst to best.
                        Weight  = 0,
                        LastUpdate = DateTime.UtcNow,
                        ExternalID = "A.1.4.0",
                        Index = 0,
                        AnswerText = "Extremely awful!",
                        QuestionId = "Q.1.4",
                        NextQuestion = null,
                    },
                    new AnswerModel   {
                        Weight  = 1,
                        LastUpdate = DateTime.UtcNow,
                        ExternalID = "A.1.4.1",
                        Index = 1,
                        AnswerText = "It was bad.",
                        QuestionId = "Q.1.4",
                        NextQuestion = null,
                    },
                    new AnswerModel   {
                        Weight  = 2,
                        LastUpdate = DateTime.UtcNow,
                        ExternalID = "A.1.4.2",
                        Index = 2,
                        AnswerText = "Bearable",
                        QuestionId = "Q.1.4",
                        NextQuestion = null
                    },
                    new AnswerModel  {
                        Weight  = 3,
                        LastUpdate = DateTime.UtcNow,
                        ExternalID = "A.1.4.3",
                        Index = 3,
                        AnswerText = "It was pretty good.",
                        QuestionId = "Q.1.4",
                        NextQuestion = null
                    },
                    new AnswerModel   {
                        Weight  = 4,
                        LastUpdate = DateTime.UtcNow,
                        ExternalID = "A.1.4.4",
                        Index = 4,
                        AnswerText = "The service is gorgeous!",
                        QuestionId = "Q.1.4",
                        NextQuestion = null
                    },
                }
            };

            // This multiple-choice question is reached only from the Yes answer of q2Category2 and
            // is not listed in the category. All four of its answers point to q4Category2.
            var q3Category2 = new QuestionModel {
                CategoryID = catId2,
                IsRequired = true,
                LanguageId = language,
                ExternalID = "Q.1.3",
                Index = 24,
                Weight = 1,
                LastUpdate = DateTime.UtcNow,
                QuestionType = QuestionTypeEnum.MultipleChoice,
                QuestionText = "Specify please what the crew did?",
                Answers = new AnswerModel[] {
                    new AnswerModel  {
                        // All four options carry weight 0, unlike the rating and yes/no answers in
                        // this category. Each option records its parent through QuestionId Q.1.3.
                        Weight  = 0,
                        LastUpdate = DateTime.UtcNow,
                        ExternalID = "A.1.3.0",
                        Index = 0,
                        AnswerText = "They were not polite",
                        QuestionId = "Q.1.3",
                        NextQuestion = q4Category2
                    },
                    new AnswerModel  {
                        Weight  = 0,
                        LastUpdate = DateTime.UtcNow,
                        ExternalID = "A.1.3.1",
                        Index = 1,
                        AnswerText = "The were not tolerant",
                        QuestionId = "Q.1.3",
                        NextQuestion = q4Category2
                    },
                    new AnswerModel   {
                        Weight  = 0,
                        LastUpdate = DateTime.UtcNow,
                        ExternalID = "A.1.3.2",
                        Index = 0,
                        AnswerText = "They cursed",
                        QuestionId = "Q.1.3",
                        NextQuestion = q4Category2
                    },
                    new AnswerModel   {
                        Weight  = 0,
                        LastUpdate = DateTime.UtcNow,
                        ExternalID = "A.1.3.4",
                        Index = 1,
                        AnswerText = "They shout at me",
                        QuestionId = "Q.1.3",
                        NextQuestion = q4Category2
                    },
                }
            };

            // This yes/no question is reached only from the No answer of q1Category2 and is absent
            // from the category's Questions array.
            var q2Category2 = new QuestionModel {
                CategoryID = catId2,
                IsRequired = true,
                LanguageId = language,
                ExternalID = "Q.1.2",
                Index = 23,
                Weight = 1,
                LastUpdate = DateTime.UtcNow,
                QuestionType = QuestionTypeEnum.TrueFalseChoice,
                QuestionText = "Was the crew rude?",
                Answers = new AnswerModel[] {
                    new AnswerModel  {
                        // Yes (weight 1) detours through the multiple-choice question q3Category2
                        // before the rating. No (weight 0) goes straight to q4Category2.
                        Weight  = 1,
                        LastUpdate = DateTime.UtcNow,
                        ExternalID = "A.1.2.0",
                        Index = 0,
                        AnswerText = "Yes",
                        QuestionId = "Q.1.2",
                        NextQuestion = q3Category2,
                    },
                    new AnswerModel  {
                        Weight  = 0,
                        LastUpdate = DateTime.UtcNow,
                        ExternalID = "A.1.2.1",
                        Index = 1,
                        AnswerText = "No",
                        QuestionId = "Q.1.2",
                        NextQuestion = q4Category2
                    },
                }
            };

            // This question is second in category 2's Questions array. Every answer of q0Category2
            // leads here.
            var q1Category2 = new QuestionModel {
                CategoryID = catId2,
                IsRequired = true,
                LanguageId = language,
                ExternalID = "Q.1.1",
                Index = 22,
                Weight = 1,
                LastUpdate = DateTime.UtcNow,
                QuestionType = QuestionTypeEnum.TrueFalseChoice,
                QuestionText = "Did you like the service?",
                Answers = new AnswerModel[] {
                    new AnswerModel   {
                        // Yes goes straight to the final rating. No opens the q2Category2 branch.
                        // For example, No → Q.1.2 Yes → Q.1.3 → Q.1.4, while No → Q.1.2 No →
                        // Q.1.4.
                        Weight  = 1,
                        LastUpdate = DateTime.UtcNow,
                        ExternalID = "A.1.1.0",
                        Index = 0,
                        AnswerText = "Yes",
                        QuestionId = "Q.1.1",
                        NextQuestion = q4Category2
                    },
                    new AnswerModel   {
                        Weight  = 0,
                        LastUpdate = DateTime.UtcNow,
                        ExternalID = "A.1.1.1",
                        Index = 1,
                        AnswerText = "No",
                        QuestionId = "Q.1.1",
                        NextQuestion = q2Category2
                    },
                }
            };

            // This is the first question of category 2, with the lowest Index, 21. It is declared
            // last in its region because its answers need q1Category2 to exist already.
            var q0Category2 = new QuestionModel {
                CategoryID = catId2,
                IsRequired = true,
                LanguageId = language,
                ExternalID = "Q.1.0",
                Index = 21,
                Weight = 1,
                LastUpdate = DateTime.UtcNow,
                QuestionType = QuestionTypeEnum.MultipleChoice,
                QuestionText = "What type of meals you ordered?",
                Answers = new AnswerModel[] {
                    new AnswerModel {
                        // The three meal options have Index 0 to 2 and weight 0 each. Each of them
                        // leads to q1Category2, so the next question does not depend on which
                        // meals are picked.
                        Weight  = 0,
                        LastUpdate = DateTime.UtcNow,
                        ExternalID = "A.1.0.0",
                        Index = 0,
                        AnswerText = "Fruits",
                        QuestionId = "Q.1.0",
                        NextQuestion = q1Category2
                    },
                    new AnswerModel {
                        Weight  = 0,
                        LastUpdate = DateTime.UtcNow,
                        ExternalID = "A.1.0.1",
                        Index = 1,
                        AnswerText = "Drinks",
                        QuestionId = "Q.1.0",
                        NextQuestion = q1Category2
                    },
                    new AnswerModel {
                        Weight  = 0,
                        LastUpdate = DateTime.UtcNow,
                        ExternalID = "A.1.0.2",
                        Index = 2,
                        AnswerText = "Lunches",
                        QuestionId = "Q.1.0",
                        NextQuestion = q1Category2
                    },
                }
            };
            #endregion

            // This step assembles the survey. Chapters is set to null, so the questions are
            // reachable only through Categories and the NextQuestion links set up above.
            return new SurveyModel {
                ExternalID = surveyExternalId,
                LanguageID = "en",
                IsActive = true,
                Description = "Example of the survey for review",
                SurveyType = SurveyTypeEnum.AirlineReview,
                Chapters = null,

                Categories = new[] {
                    new QuestionCategoryModel  {
                        // This category has Index 0, and the post-flight one has Index 1. Its
                        // Questions array holds q1, q3 and q4 but not q2Category1, which is
                        // reached only through q1Category1's No answer. EnablePhoto is false here
                        // and true in the second category.
                        ExternalID = catId1,
                        LastUpdate = DateTime.UtcNow,
                        Index = 0,
                        CategoryType = QuestionCategoryTypeEnum.OnFlight,
                        CategoryName = "Check-in and Fees",
                        EnablePhoto = false,
                        SurveyId = surveyExternalId,
                        Questions = new []{ q1Category1, q3Category1, q4Category1 }
                    },

                    new QuestionCategoryModel  {
                        ExternalID = catId2,
                        LastUpdate = DateTime.UtcNow,
                        Index = 1,
                        CategoryType = QuestionCategoryTypeEnum.PostFlight,
                        CategoryName = "Post Flight",
                        EnablePhoto = true,
                        SurveyId = surveyExternalId,
                        Questions = new []{ q0Category2, q1Category2, q4Category2 }
                    }
                }
            };
        }

        /// <summary>
        /// Returns a second survey in which several answers end a path with a null NextQuestion.
        /// How many questions a user sees therefore depends on the answers to the yes/no questions.
        /// As in GetMockSurvey, each call builds new objects.
        /// </summary>
        public static SurveyModel GetMockNestingSurvey() {
            // This is the same survey id literal as in GetMockSurvey. The category ids are longer
            // descriptive strings, and each question repeats its category's id in CategoryID.
            var surveyExternalId = "SURVEY_0";
            var categoryInFlightExternalId = "CATEGORY_CHECK-IN-AND-FEES";
            var categoryPostFlightExternalId = "CATEGORY_ONBOARD-MEALS";
            var language = "en";

            #region category1 questions
            // This is the terminal yes/no question of category 1, reached only from q2Category1.
            // Both of its answers set NextQuestion to null.
            var q3Category1 = new QuestionModel {
                CategoryID = categoryInFlightExternalId,
                IsRequired = true,
                LanguageId = language,
                ExternalID = "Q.0.3",
                Index = 11,
                Weight = 1,
                LastUpdate = DateTime.UtcNow,
                QuestionType = QuestionTypeEnum.TrueFalseChoice,
                QuestionText = "Carry-on baggage costs extra (T/F)",
                Answers = new[] {
                    new AnswerModel {
                        // Yes is at Index 0 with weight 1, and No is at Index 1 with weight 0.
                        Weight  = 1,
                        LastUpdate = DateTime.UtcNow,
                        ExternalID = "A.0.3.0",
                        Index = 0,
                        AnswerText = "Yes",
                        QuestionId = "Q.0.3",
                        NextQuestion = null
                    },
                    new AnswerModel {
                        Weight  = 0,
                        LastUpdate = DateTime.UtcNow,
                        ExternalID = "A.0.3.1",
                        Index = 1,
                        AnswerText = "No",
                        QuestionId = "Q.0.3",
                        NextQuestion = null
                    },
                }
            };

            // This question is reached only from the Yes answer of q1Category1 and is not listed
            // in the category. Both of its answers continue to q3Category1.
            var q2Category1 = new QuestionModel {
                CategoryID = categoryInFlightExternalId,
                IsRequired = true,
                LanguageId = language,
                ExternalID = "Q.0.2",
                Index = 12,
                Weight = 1,
                LastUpdate = DateTime.UtcNow,
                QuestionType = QuestionTypeEnum.TrueFalseChoice,
                QuestionText = "Careful: They charge to print your boarding pass (T/F)",
                Answers = new[] {
                    new AnswerModel {
                        // No comes first at Index 0 with weight 0, and Yes is at Index 1 with
                        // weight 1. Either answer leads to q3Category1.
                        Weight  = 0,
                        LastUpdate = DateTime.UtcNow,
                        ExternalID = "A.0.2.0",
                        Index = 0,
                        AnswerText = "No",
                        QuestionId = "Q.0.2",
                        NextQuestion = q3Category1
                    },
                    new AnswerModel {
                        Weight  = 1,
                        LastUpdate = DateTime.UtcNow,
                        ExternalID = "A.0.2.1",
                        Index = 1,
                        AnswerText = "Yes",
                        QuestionId = "Q.0.2",
                        NextQuestion = q3Category1
                    },
                }
            };

            // This question is listed second in category 1 and has Index 14, while q0Category1,
            // which leads to it, has Index 13. Its answers decide whether category 1 ends here or
            // goes on.
            var q1Category1 = new QuestionModel {
                CategoryID = categoryInFlightExternalId,
                IsRequired = true,
                LanguageId = language,
                ExternalID = "Q.0.1",
                Index = 14,
                Weight = 1,
                LastUpdate = DateTime.UtcNow,
                QuestionType = QuestionTypeEnum.TrueFalseChoice,
                QuestionText = "There are no unexpected fees (T/F)",
                Answers = new[] {
                    new AnswerModel {
                        // No sets NextQuestion to null, and Yes links to q2Category1. The paths
                        // are Q.0.0 → Q.0.1 No → end, and Q.0.0 → Q.0.1 Yes → Q.0.2 → Q.0.3 → end.
                        Weight  = 0,
                        LastUpdate = DateTime.UtcNow,
                        ExternalID = "A.0.1.0",
                        Index = 0,
                        AnswerText = "No",
                        QuestionId = "Q.0.1",
                        NextQuestion = null
                    },
                    new AnswerModel {
                        Weight  = 1,
                        LastUpdate = DateTime.UtcNow,
                        ExternalID = "A.0.1.1",
                        Index = 1,
                        AnswerText = "Yes",
                        QuestionId = "Q.0.1",
                        NextQuestion = q2Category1
                    },
                }
            };

            // This is the entry point of category 1 and the first element of its Questions array.
            // It is declared last because its answers all point at q1Category1, which is built
            // above.
            var q0Category1 = new QuestionModel {
                LanguageId = language,
                ExternalID = "Q.0.0",
                CategoryID = categoryInFlightExternalId,
                IsRequired = true,
                Index = 13,
                Weight = 1,
                LastUpdate = DateTime.UtcNow,
                QuestionType = QuestionTypeEnum.RatingScale,
                QuestionText = "Check-in is quick and efficient (1-5 stars)",
                Answers = new AnswerModel[] {
                    new AnswerModel {
                        // These are five ratings weighted 0 to 4 in answer order, and they set no
                        // Index. Every choice continues to q1Category1, so the rating never
                        // changes the path.
                        Weight  = 0,
                        LastUpdate = DateTime.UtcNow,
                        ExternalID = "A.0.0.0",
                        AnswerText = "It was horrible.",
                        QuestionId = "Q.0.0",
                        NextQuestion = q1Category1
                    },
                    new AnswerModel {
                        Weight  = 1,
                        LastUpdate = DateTime.UtcNow,
                        ExternalID = "A.0.0.1",
                        AnswerText = "It was not pleasant at all.",
                        QuestionId = "Q.0.0",
                        NextQuestion = q1Category1
                    },
                    new AnswerModel {
                        Weight  = 2,
                        LastUpdate = DateTime.UtcNow,
                        ExternalID = "A.0.0.2",
                        AnswerText = "Not bad.",
                        QuestionId = "Q.0.0",
                        NextQuestion = q1Category1
                    },
                    new AnswerModel {
                        Weight  = 3,
                        LastUpdate = DateTime.UtcNow,
                        ExternalID = "A.0.0.3",
                        AnswerText = "It was ok.",
                        QuestionId = "Q.0.0",
                        NextQuestion = q1Category1
                    },
                    new AnswerModel {
                        Weight  = 4,
                        LastUpdate = DateTime.UtcNow,
                        ExternalID = "A.0.0.4",
                        AnswerText = "Yes, it was excellent.",
                        QuestionId = "Q.0.0",
                        NextQuestion = q1Category1
                    },
                }
            };
            #endregion

            #region category2 questions
            // This is the final question of category 2, reached only from the Yes answer of
            // q3Category2. Its ExternalID is Q.1.2, and it is not listed in the category's
            // Questions array.
            var q4Category2 = new QuestionModel {
                CategoryID = categoryPostFlightExternalId,
                IsRequired = true,
                LanguageId = language,
                ExternalID = "Q.1.2",
                Index = 25,
                Weight = 1,
                LastUpdate = DateTime.UtcNow,
                QuestionType = QuestionTypeEnum.RatingScale,
                QuestionText = "Choice of wine and spirits (1-5 stars)",
                Answers = new[] {
                    new AnswerModel
                    {
                        // These are five answers whose Index and weight both run from 0 to 4. Each
                        // one sets NextQuestion to null, so the path ends after any rating.
                        Weight  = 0,
                        LastUpdate = DateTime.UtcNow,
                        ExternalID = "A.1.2.0",
                        Index = 0,
                        AnswerText = "Extremely awful!",
                        QuestionId = "Q.1.2",
                        NextQuestion = null
                    },
                    new AnswerModel
                    {
                        Weight  = 1,
                        LastUpdate = DateTime.UtcNow,
                        ExternalID = "A.1.2.1",
                        Index = 1,
                        AnswerText = "It was bad.",
                        QuestionId = "Q.1.2",
                        NextQuestion = null
                    },
                    new AnswerModel
                    {
                        Weight  = 2,
                        LastUpdate = DateTime.UtcNow,
                        ExternalID = "A.1.2.2",
                        Index = 2,
                        AnswerText = "Bearable",
                        QuestionId = "Q.1.2",
                        NextQuestion = null
                    },
                    new AnswerModel
                    {
                        Weight  = 3,
                        LastUpdate = DateTime.UtcNow,
                        ExternalID = "A.1.2.3",
                        Index = 3,
                        AnswerText = "It was pretty good.",
                        QuestionId = "Q.1.2",
                        NextQuestion = null
                    },
                    new AnswerModel
                    {
                        Weight  = 4,
                        LastUpdate = DateTime.UtcNow,
                        ExternalID = "A.1.2.4",
                        Index = 4,
                        AnswerText = "The service is gorgeous!",
                        QuestionId = "Q.1.2",
                        NextQuestion = null
                    },
                }
            };

            // This yes/no question has ExternalID Q.1.1 and is listed second in category 2. No
            // ends the category, and Yes leads on to the wine rating.
            var q3Category2 = new QuestionModel {
                CategoryID = categoryPostFlightExternalId,
                IsRequired = true,
                LanguageId = language,
                ExternalID = "Q.1.1",
                Index = 24,
                Weight = 1,
                LastUpdate = DateTime.UtcNow,
                QuestionType = QuestionTypeEnum.TrueFalseChoice,
                QuestionText = "Alcoholic beverages are free (T/F)",
                Answers = new[] {
                    new AnswerModel {
                        // Both answers carry weight 0. The paths are Q.1.0 → Q.1.1 No → end, and
                        // Q.1.0 → Q.1.1 Yes → Q.1.2 → end.
                        Weight  = 0,
                        LastUpdate = DateTime.UtcNow,
                        ExternalID = "A.1.1.0",
                        Index = 0,
                        AnswerText = "No",
                        QuestionId = "Q.1.1",
                        NextQuestion = null
                    },
                    new AnswerModel  {
                        Weight  = 0,
                        LastUpdate = DateTime.UtcNow,
                        ExternalID = "A.1.1.1",
                        Index = 1,
                        AnswerText = "Yes",
                        QuestionId = "Q.1.1",
                        NextQuestion = q4Category2
                    },
                }
            };

            // This is the entry question of category 2, with Index 23. Every rating leads to
            // q3Category2, so the yes/no question always follows the food rating.
            var q0Category2 = new QuestionModel {
                CategoryID = categoryPostFlightExternalId,
                IsRequired = true,
                LanguageId = language,
                ExternalID = "Q.1.0",
                Index = 23,
                Weight = 1,
                LastUpdate = DateTime.UtcNow,
                QuestionType = QuestionTypeEnum.RatingScale,
                QuestionText = "Food taste (1-5 stars)",
                Answers = new[] {
                    new AnswerModel
                    {
                        // These use the same five texts and the same 0 to 4 weights and Index
                        // values as q4Category2. Each answer points at q3Category2, which is built
                        // just above.
                        Weight  = 0,
                        LastUpdate = DateTime.UtcNow,
                        ExternalID = "A.1.0.0",
                        Index = 0,
                        AnswerText = "Extremely awful!",
                        QuestionId = "Q.1.0",
                        NextQuestion = q3Category2
                    },
                    new AnswerModel
                    {
                        Weight  = 1,
                        LastUpdate = DateTime.UtcNow,
                        ExternalID = "A.1.0.1",
                        Index = 1,
                        AnswerText = "It was bad.",
                        QuestionId = "Q.1.0",
                        NextQuestion = q3Category2
                    },
                    new AnswerModel
                    {
                        Weight  = 2,
                        LastUpdate = DateTime.UtcNow,
                        ExternalID = "A.1.0.2",
                        Index = 2,
                        AnswerText = "Bearable",
                        QuestionId = "Q.1.0",
                        NextQuestion = q3Category2
                    },
                    new AnswerModel
                    {
                        Weight  = 3,
                        LastUpdate = DateTime.UtcNow,
                        ExternalID = "A.1.0.3",
                        Index = 3,
                        AnswerText = "It was pretty good.",
                        QuestionId = "Q.1.0",
                        NextQuestion = q3Category2
                    },
                    new AnswerModel
                    {
                        Weight  = 4,
                        LastUpdate = DateTime.UtcNow,
                        ExternalID = "A.1.0.4",
                        Index = 4,
                        AnswerText = "The service is gorgeous!",
                        QuestionId = "Q.1.0",
                        NextQuestion = q3Category2
                    },
                }
            };
            #endregion

            // This step builds the survey as GetMockSurvey does, with Chapters null and two
            // categories. Here both categories carry CategoryType OnFlight.
            return new SurveyModel {
                ExternalID = surveyExternalId,
                LanguageID = "en",
                IsActive = true,
                Description = "Example of the survey for review",
                SurveyType = SurveyTypeEnum.AirlineReview,
                Chapters = null,
                Categories = new[] {
                    new QuestionCategoryModel {
                        // The array lists q0Category1 and q1Category1. The questions q2Category1
                        // and q3Category1 are reached only by answering Yes on q1Category1.
                        // EnablePhoto is false here and true in the meals category.
                        ExternalID = categoryInFlightExternalId,
                        LastUpdate = DateTime.UtcNow,
                        Index = 0,
                        CategoryType = QuestionCategoryTypeEnum.OnFlight,
                        CategoryName = "Check-in and Fees",
                        EnablePhoto = false,
                        SurveyId = surveyExternalId,
                        Questions = new[] { q0Category1, q1Category1}
                    },

                    new QuestionCategoryModel {
                        ExternalID = categoryPostFlightExternalId,
                        LastUpdate = DateTime.UtcNow,
                        Index = 1,
                        CategoryType = QuestionCategoryTypeEnum.OnFlight,
                        CategoryName = "Onboard meals and drinks",
                        EnablePhoto = true,
                        SurveyId = surveyExternalId,
                        Questions = new[] { q0Category2, q3Category2}
                    }
                }
            };
        }
    }
}
