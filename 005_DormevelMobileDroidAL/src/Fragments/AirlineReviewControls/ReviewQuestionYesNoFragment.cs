/*
 * Shows a yes/no review question as two radio buttons and records the picked option as the user's
 * single answer. InitializeControl and OnCreateView both call BindDataToView. It acts only once
 * both the question and the views exist, then sets the label and checks the button that matches
 * the saved answer. Answers are matched by index: 0 is yes and 1 is no. A click stores a new
 * answer in slot 0 of UserAnswers, marks the control valid, updates the buttons and raises
 * OnQuestionAnswerChanged.
 */
using System;
using System.Linq;
using Android.OS;
using Android.Views;
using Android.Widget;
using Dormevel.Mobile.Core;
using Dormevel.Mobile.Core.AL.AirlineReview;
using Dormevel.Mobile.Core.AL.AirlineReview.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.AirlineReview;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Droid.AL.Screens.AirlineReview;
using Dormevel.Mobile.Droid.AL.Utils;
namespace Dormevel.Mobile.Droid.AL.Fragments.AirlineReviewControls {
    internal class ReviewQuestionYesNoFragment : BaseFragment, IReviewControl {
        LinearLayout _boxRoot;
        TextView _txtQuestionLabel;
        RadioButton _radioYesOption;
        RadioButton _radioNoOption;
        public static ReviewQuestionYesNoFragment GetInstance() {
            return new ReviewQuestionYesNoFragment();
        }
        public bool IsEditable { get; set; }
        public bool IsValid { get; private set; }
        public QuestionViewModel Question { get; private set; }
        public UserAnswerViewModel[] UserAnswers { get; private set; }
        public event EventHandler<QuestionAnswerChangedEventArgs> OnQuestionAnswerChanged;
        public void InitializeControl(QuestionViewModel question, UserAnswerViewModel[] predefinedAnswers = null) {
            Question = question;
            UserAnswers = predefinedAnswers;
            IsValid = !Question.IsRequired || UserAnswers != null && UserAnswers.Any();
            BindDataToView();
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) {
            View view = inflater.Inflate(Resource.Layout.airline_review_question_true_or_false_fragment, container, false);
            InitView(view);
            return view;
        }
        void InitView(View view) {
            RegisterElements(view);
            RegisterEvents();
            TranslateView();
            BindDataToView();
        }
        void RegisterElements(View view) {
            _boxRoot = view.FindViewById<LinearLayout>(Resource.Id.box_root);
            _txtQuestionLabel = view.FindViewById<TextView>(Resource.Id.txt_question_label);
            _radioNoOption = view.FindViewById<RadioButton>(Resource.Id.radio_no_option);
            _radioYesOption = view.FindViewById<RadioButton>(Resource.Id.radio_yes_option);
        }

        void RegisterEvents() {
            // Click is used instead of a checked-change event, so setting Checked in BindAnswer
            // does not feed back into RadioOptionOnClick.
            _radioYesOption.Click += (sender, args) => RadioOptionOnClick(true);
            _radioNoOption.Click += (sender, args) => RadioOptionOnClick(false);
        }

        void TranslateView() {
            _radioYesOption.Text = AppStrings.AirlineReview_QuestionTrueFalse_Yes_Option;
            _radioNoOption.Text = AppStrings.AirlineReview_QuestionTrueFalse_No_Option;
        }

        void BindDataToView() {
            // Runs only once both InitializeControl and OnCreateView have happened, whichever
            // comes second.
            if (Question == null || _boxRoot == null) return;
            // In read-only mode, the listeners from RegisterEvents are cleared and both buttons
            // are disabled before ShowDisabledDialog is attached to them and to the box.
            // IsEditable must be set before binding for this to apply.
            if (!IsEditable) {
                _radioYesOption.SetOnKeyListener(null);
                _radioYesOption.SetOnClickListener(null);
                _radioNoOption.SetOnClickListener(null);
                _radioNoOption.SetOnKeyListener(null);
                _radioYesOption.Focusable = false;
                _radioYesOption.Clickable = false;
                _radioNoOption.Focusable = false;
                _radioNoOption.Clickable = false;
                _radioYesOption.Enabled = false;
                _radioNoOption.Enabled = false;
                _radioYesOption.Click += ShowDisabledDialog;
                _radioNoOption.Click += ShowDisabledDialog;
                _boxRoot.Click += ShowDisabledDialog;
            }
            _txtQuestionLabel.Text = Question.QuestionText;
            BindAnswer();
        }

        private void BindAnswer() {
            if (UserAnswers == null || !UserAnswers.Any()) return;
            UserAnswerViewModel userAnswerViewModel = UserAnswers.FirstOrDefault();
            // Any saved answer whose index is not 0 is shown as no. For example, a saved index of
            // 1 checks the no button and clears yes.
            bool isPickedYes = userAnswerViewModel.Answer.Index == 0;
            _radioYesOption.Checked = isPickedYes;
            _radioNoOption.Checked = !isPickedYes;
        }

        private void RadioOptionOnClick(bool value) {
            // Yes looks up the answer with Index 0 and no looks up the one with Index 1. If the
            // question lacks that index, nothing is stored or raised.
            AnswerViewModel answer = Question.Answers.FirstOrDefault(p => p.Index == (value == true ? 0 : 1));
            if (answer == null) {
                Logger.Warning(nameof(RadioOptionOnClick), "Answer is null");
                return;
            }
            UserAnswers = UserAnswers != null && UserAnswers.Any() ? UserAnswers : new UserAnswerViewModel[1];
            UserAnswers[0] = new UserAnswerViewModel() {
                Answer = answer,
                AnswerId = answer.ExternalId,
                DatePostedUtc = DateTime.UtcNow,
                ChangedBy = AuthManager.User.Id,
                UserAnswerText = answer.AnswerText,
                LastUpdateUtc = DateTime.UtcNow,
                Weight = answer.Weight
            };
            QuestionAnswerChangedEventArgs eventArgs = new QuestionAnswerChangedEventArgs() {
                PickedAnswers = UserAnswers
            };
            // Either option answers the question, so the control is valid after any pick.
            IsValid = true;
            // The buttons are redrawn from the stored answer before listeners hear of the change,
            // so both stay consistent with UserAnswers.
            BindAnswer();
            RaiseOnQuestionAnswerChanged(eventArgs);
        }

        private void ShowDisabledDialog(object sender, EventArgs e) {
            ((AirlineReviewExperienceActivity)Activity).ShowDisabeledDialog();
        }
        private void RaiseOnQuestionAnswerChanged(QuestionAnswerChangedEventArgs args) {
            EventHandler<QuestionAnswerChangedEventArgs> handler = OnQuestionAnswerChanged;
            if (handler != null) {
                handler(this, args);
            }
        }
    }

}
