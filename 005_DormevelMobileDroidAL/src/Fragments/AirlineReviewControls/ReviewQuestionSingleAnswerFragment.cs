/*
 * Shows one review question as radio buttons and keeps the single chosen answer in slot 0 of
 * `UserAnswers`, raising `OnQuestionAnswerChanged` on each new selection. Binding follows the same
 * two-step rule as the multi-answer control: `InitializeControl` and `OnCreateView` can come in
 * either order, and the binding happens once both the question and the view exist. There is no
 * path that clears a selection, so after the first pick `IsValid` stays true.
 */
using System;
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
   internal class ReviewQuestionSingleAnswerFragment : BaseFragment, IReviewControl
   {
      private LinearLayout _boxRoot;
      private TextView _txtQuestionLabel;
      private RadioGroup _boxAnswersContainer;

      public event EventHandler<Core.AL.AirlineReview.QuestionAnswerChangedEventArgs> OnQuestionAnswerChanged;

      public static ReviewQuestionSingleAnswerFragment GetInstance()
      {
         return new ReviewQuestionSingleAnswerFragment();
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

         // Optional questions are valid at once; required ones only with a non-empty predefined
         // array.
         IsValid = !Question.IsRequired || (UserAnswers != null && UserAnswers.Any());
         BindDataToView();
      }

      #endregion IReviewControl

      #region Lifecycle

      public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
      {
         var view = inflater.Inflate(Resource.Layout.control_review_single_choice, container, false);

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
         _boxAnswersContainer = view.FindViewById<RadioGroup>(Resource.Id.boxAnswersContainer);
      }

      private void RegisterEvents()
      {
      }

      private void TranslateView()
      {
      }

      private void BindDataToView()
      {
         // Returns until both the question and the inflated view are available.
         if (Question == null || _boxRoot == null)
            return;

         _txtQuestionLabel.Text = Question.QuestionText;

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
         // Clearing first makes a rebind replace the buttons rather than add more.
         _boxAnswersContainer.RemoveAllViews();

         for (int i = 0; i < Question.Answers.Length; ++i)
         {
            AnswerViewModel answer = Question.Answers[i];

            View view = Activity.LayoutInflater.Inflate(Resource.Layout.partial_choice_layout, null);
            RadioButton chbAnswer = view.FindViewById<RadioButton>(Resource.Id.checkbox);
            // Each button's id is its answer index, so ids run from 0 to n-1 in answer order.
            chbAnswer.Id = i;
            chbAnswer.Text = answer.AnswerText;
            chbAnswer.Enabled = IsEditable;
            // Only the first user answer is checked against this answer, and the ids are compared
            // ignoring case. Example: `AnswerId` "ab" matches `ExternalId` "AB".
            chbAnswer.Checked = UserAnswers != null && UserAnswers.Any() && UserAnswers[0] != null &&
                                UserAnswers[0].AnswerId != null &&
                                UserAnswers[0].AnswerId.Equals(answer.ExternalId, StringComparison.InvariantCultureIgnoreCase);
            int position = i; // !IMPORTANT to access current value inside delegate
            // Checked is set before this subscription, so the initial state does not report a
            // selection. Events with `IsChecked` false, from a button losing its check, are
            // ignored.
            chbAnswer.CheckedChange += (sender, args) =>
            {
               if (args.IsChecked)
                  AnswerSelected(position);
            };
            _boxAnswersContainer.AddView(view);
         }
      }

      #endregion Private

      #endregion Lifecycle

      #region Events

      /// <summary>
      /// Writes the new choice into slot 0 of the existing array. Example: a predefined array of
      /// two entries keeps its second entry, and both entries are sent in `PickedAnswers`.
      /// </summary>
      private void AnswerSelected(int position)
      {
         AnswerViewModel ans = Question.Answers[position];
         if (ans == null)
         {
            Logger.Warning("AnswerSelected", "Answer is null");
            return;
         }

         // Allocates a one-element array when there is nothing to overwrite.
         UserAnswers = UserAnswers == null || !UserAnswers.Any() ? new UserAnswerViewModel[1] : UserAnswers;

         UserAnswers[0] = new UserAnswerViewModel
         {
            Answer = ans,
            AnswerId = ans.ExternalId,
            DatePostedUtc = DateTime.UtcNow,
            ChangedBy = AuthManager.User.Id,
            UserAnswerText = ans.AnswerText,
            LastUpdateUtc = DateTime.UtcNow,
            Weight = ans.Weight
         };

         Core.AL.AirlineReview.QuestionAnswerChangedEventArgs args = new Core.AL.AirlineReview.QuestionAnswerChangedEventArgs
         {
            PickedAnswers = UserAnswers
         };

         // A selection always exists at this point, so the control is valid whether or not the
         // question is required.
         IsValid = true;
         RaiseOnQuestionAnswerChanged(args);
      }

      /// <summary>
      /// Requires the host to be an `AirlineReviewExperienceActivity`; any other host makes the
      /// cast throw.
      /// </summary>
      private void ShowDisabledDialog(object sender, EventArgs e)
      {
         ((AirlineReviewExperienceActivity)Activity).ShowDisabeledDialog();
      }

      #endregion Events

      #region Raise Events

      private void RaiseOnQuestionAnswerChanged(Core.AL.AirlineReview.QuestionAnswerChangedEventArgs args)
      {
         // Nothing happens when no handler is attached.
         OnQuestionAnswerChanged?.Invoke(this, args);
      }

      #endregion Raise Events
   }
}
