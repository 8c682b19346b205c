/*
 * Shows one review question with a checkbox for each answer and keeps the checked ones in
 * `UserAnswers`, raising `OnQuestionAnswerChanged` after every toggle. `InitializeControl` and
 * `OnCreateView` may run in either order. `BindDataToView` returns early until both `Question` and
 * the inflated view exist, so whichever of the two runs second does the binding. `IsValid` is true
 * when the question is optional or at least one answer is picked. When `IsEditable` is false, the
 * checkboxes are disabled and clicks on the box are routed to the host activity's disabled dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Dormevel.Mobile.Core.AL.AirlineReview.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.AirlineReview;
using Dormevel.Mobile.Droid.AL.Fragments.Common;
using Dormevel.Mobile.Droid.AL.Screens.AirlineReview;

namespace Dormevel.Mobile.Droid.AL.Fragments.AirlineReviewControls
{
   internal class ReviewQuestionMultiAnswerFragment : BaseFragment, IReviewControl
   {
      private LinearLayout _boxRoot;
      private TextView _txtQuestionLabel;
      private LinearLayout _boxAnswersContainer;

      public event EventHandler<Core.AL.AirlineReview.QuestionAnswerChangedEventArgs> OnQuestionAnswerChanged;

      public static ReviewQuestionMultiAnswerFragment GetInstance()
      {
         return new ReviewQuestionMultiAnswerFragment();
      }

      public bool IsEditable { get; set; }

      public bool IsValid { get; private set; }

      public QuestionViewModel Question { get; private set; }

      public UserAnswerViewModel[] UserAnswers { get; private set; }

      #region IReviewControl

      public void InitializeControl(QuestionViewModel question, UserAnswerViewModel[] predefinedAnswers = null)
      {
         Question = question;
         UserAnswers = predefinedAnswers;

         // An optional question is always valid. A required one starts valid only if a non-empty
         // predefined answer array was passed.
         IsValid = !Question.IsRequired || (UserAnswers != null && UserAnswers.Any());
         // Does nothing if the view has not been created yet; `OnCreateView` binds later in that
         // case.
         BindDataToView();
      }

      #endregion IReviewControl

      #region Lifecycle

      public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
      {
         var view = inflater.Inflate(Resource.Layout.control_review_multi_choice, container, false);

         InitView(view);
         return view;
      }

      #region Private

      private void InitView(View view)
      {
         RegisterElements(view);
         RegisterEvents();
         TranslateView();
         BindDataToView();
      }

      private void RegisterElements(View view)
      {
         _boxRoot = view.FindViewById<LinearLayout>(Resource.Id.boxRoot);
         _txtQuestionLabel = view.FindViewById<TextView>(Resource.Id.txtQuestionLabel);
         _boxAnswersContainer = view.FindViewById<LinearLayout>(Resource.Id.boxAnswersContainer);
      }

      private void RegisterEvents()
      {
      }

      private void TranslateView()
      {
      }

      private void BindDataToView()
      {
         // Both the data and the view must exist. This guard lets the two entry points call here
         // in any order.
         if (Question == null || _boxRoot == null)
            return;

         _txtQuestionLabel.Text = Question.QuestionText;

         // `IsEditable` is read at bind time, so it must be set before the binding call to take
         // effect.
         if (!IsEditable)
         {
            _boxAnswersContainer.Enabled = false;
            _boxRoot.Click += ShowDisabledDialog;
            _boxAnswersContainer.Click += ShowDisabledDialog;
         }

         BindAnswers();
      }

      private void BindAnswers()
      {
         // Clearing first makes a rebind replace the answer rows instead of appending a second
         // set.
         _boxAnswersContainer.RemoveAllViews();

         for (int i = 0; i < Question.Answers.Length; ++i)
         {
            AnswerViewModel answer = Question.Answers[i];

            View view = Activity.LayoutInflater.Inflate(Resource.Layout.partial_multi_choice_layout, null);
            CheckBox chbAnswer = view.FindViewById<CheckBox>(Resource.Id.checkbox);
            chbAnswer.Text = answer.AnswerText;
            int position = i; // !IMPORTANT to access current value inside delegate
            // A row is pre-checked when some user answer has an `AnswerId` equal to this answer's
            // `ExternalId`. The `==` string comparison is case-sensitive, unlike the single-answer
            // control.
            var selectedAnswer = UserAnswers != null && UserAnswers.Any()
                                    ? UserAnswers.FirstOrDefault(p => p.AnswerId == answer.ExternalId)
                                    : null;
            // Checked is set before the `CheckedChange` subscription below, so the initial state
            // does not fire `AnswersChanged`.
            chbAnswer.Checked = selectedAnswer != null;
            chbAnswer.Enabled = IsEditable;
            chbAnswer.CheckedChange += (sender, args) => AnswersChanged(position, args.IsChecked);
            _boxAnswersContainer.AddView(view);
         }
      }

      #endregion Private

      #endregion Lifecycle

      #region Events

      /// <summary>
      /// Rebuilds the picked list from a copy of `UserAnswers`: entries for this answer are
      /// dropped, then a fresh one is added if the box is now checked. Example: picked `{A, B}` and
      /// B is unchecked gives `{A}`; checking C then gives `{A, C}`.
      /// </summary>
      private void AnswersChanged(int position, bool newValue)
      {
         AnswerViewModel answer = Question.Answers[position];
         if (answer == null)
         {
            Logger.Warning("AnswersChanged", "Answer is null");
            return;
         }

         // Works on a new list, so the previous array is not modified in place.
         List<UserAnswerViewModel> pickedAnswers = UserAnswers != null && UserAnswers.Any()
                                                      ? UserAnswers.ToList()
                                                      : new List<UserAnswerViewModel>();

         if (pickedAnswers.Any(p => p.AnswerId == answer.ExternalId))
         {
            // `RemoveAll` drops every entry with this id, so duplicates cannot survive a toggle.
            pickedAnswers.RemoveAll(p => p.AnswerId == answer.ExternalId);
            UserAnswers = pickedAnswers.ToArray();
         }

         if (newValue)
         {
            // Each check creates a new record stamped with the current UTC time and the signed-in
            // user's id.
            UserAnswerViewModel model = new UserAnswerViewModel
            {
               Answer = answer,
               AnswerId = answer.ExternalId,
               DatePostedUtc = DateTime.UtcNow,
               ChangedBy = AuthManager.User.Id,
               UserAnswerText = answer.AnswerText,
               LastUpdateUtc = DateTime.UtcNow,
               Weight = answer.Weight
            };
            pickedAnswers.Add(model);
         }

         UserAnswers = pickedAnswers.ToArray();

         Core.AL.AirlineReview.QuestionAnswerChangedEventArgs args = new Core.AL.AirlineReview.QuestionAnswerChangedEventArgs
         {
            PickedAnswers = UserAnswers
         };

         // Example: for a required question, unchecking the last box leaves an empty array and
         // makes `IsValid` false.
         IsValid = !Question.IsRequired || UserAnswers.Any();
         RaiseOnQuestionAnswerChanged(args);
      }

      /// <summary>
      /// Casts the host to `AirlineReviewExperienceActivity`; a different host activity makes this
      /// throw `InvalidCastException`.
      /// </summary>
      private void ShowDisabledDialog(object sender, EventArgs e)
      {
         ((AirlineReviewExperienceActivity)Activity).ShowDisabeledDialog();
      }

      #endregion Events

      #region Raise Events

      private void RaiseOnQuestionAnswerChanged(Core.AL.AirlineReview.QuestionAnswerChangedEventArgs args)
      {
         // With no subscribers the null-conditional call does nothing.
         OnQuestionAnswerChanged?.Invoke(this, args);
      }

      #endregion Raise Events
   }
}
