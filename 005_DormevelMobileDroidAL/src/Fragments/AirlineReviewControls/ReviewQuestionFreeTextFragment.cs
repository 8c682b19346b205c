/*
 * Shows one free-text review question in an EditText and turns what the user types into a single
 * user answer. InitializeControl stores the question and any earlier answers, and OnCreateView
 * inflates the layout, finds the views, hooks events and binds. BindDataToView returns early until
 * both the question and the views exist, so whichever of the two runs last fills the screen. Each
 * text change rebuilds slot 0 of UserAnswers from the question's first answer, recomputes IsValid
 * and raises OnQuestionAnswerChanged for the host. Taps outside the field hide the keyboard, and
 * in read-only mode taps open the activity's disabled dialog.
 */
using System;
using System.Drawing;
using System.Linq;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.CoordinatorLayout.Widget;
using AndroidX.Core.Content;
using Dormevel.Mobile.Core;
using Dormevel.Mobile.Core.AL.AirlineReview;
using Dormevel.Mobile.Core.AL.AirlineReview.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.AirlineReview;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Droid.AL.Screens.AirlineReview;
namespace Dormevel.Mobile.Droid.AL.Fragments.AirlineReviewControls {
    internal class ReviewQuestionFreeTextFragment : BaseFragment, IReviewControl {
        LinearLayout _boxRoot;
        TextView _txtQuestionLabel;
        EditText _editAnswerText;
        CoordinatorLayout _activityRootView;
        public static ReviewQuestionFreeTextFragment GetInstance() {
            return new ReviewQuestionFreeTextFragment();
        }
        public bool IsEditable { get; set; }
        public bool IsValid { get; private set; }
        public QuestionViewModel Question { get; private set; }
        public UserAnswerViewModel[] UserAnswers { get; private set; }
        public event EventHandler<QuestionAnswerChangedEventArgs> OnQuestionAnswerChanged;
        public void InitializeControl(QuestionViewModel question, UserAnswerViewModel[] predefinedAnswers = null) {
            Question = question;
            UserAnswers = predefinedAnswers;
            // A required question starts valid only when at least one predefined answer was passed
            // in; an optional one is valid from the start.
            IsValid = !Question.IsRequired || UserAnswers != null && UserAnswers.Any();
            BindDataToView();
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) {
            View view = inflater.Inflate(Resource.Layout.airline_review_question_freetext_fragment, container, false);
            InitView(view);
            return view;
        }
        public override void OnDestroyView() {
            base.OnDestroyView();
            // Only the named handlers can be removed here. The lambda hooked on _boxRoot in
            // RegisterEvents stays attached.
            _activityRootView.Click -= ActivityRootViewOnClick;
            _editAnswerText.TextChanged -= EditAnswerTextOnTextChanged;
            _boxRoot.Click -= ShowDisabledDialog;
            _editAnswerText.Click -= ShowDisabledDialog;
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
            _editAnswerText = view.FindViewById<EditText>(Resource.Id.edit_answer);
            // The root view comes from the hosting activity, not from this fragment's layout, so
            // the fragment must be hosted by AirlineReviewExperienceActivity.
            _activityRootView = ((AirlineReviewExperienceActivity)Activity).FindViewById<CoordinatorLayout>(
                Resource.Id.activity_root_view);
            // The length filter caps typed or pasted text at the configured maximum, so the text
            // handler never sees a longer answer.
            _editAnswerText.SetFilters(new IInputFilter[] {
                new InputFilterLengthFilter(GlobalConstants.AirlineReview.OveralExpresionAnswerMaxLength)
            });
        }
        void RegisterEvents() {
            _editAnswerText.TextChanged += EditAnswerTextOnTextChanged;
            _activityRootView.Click += ActivityRootViewOnClick;
            _boxRoot.Click += (sender, e) => HideFocus();
        }
        void ActivityRootViewOnClick(object sender, EventArgs e) {
            HideFocus();
        }
        void HideFocus() {
            // Closes the soft keyboard for the answer field's window, clears the field's focus and
            // moves focus to the activity's edit_last_name field.
            InputMethodManager imm = (InputMethodManager)Context.GetSystemService(Android.Content.Context.InputMethodService);
            imm.HideSoftInputFromWindow(_editAnswerText.WindowToken, 0);
            _editAnswerText.ClearFocus();
            ((AirlineReviewExperienceActivity)Activity).FindViewById<EditText>(Resource.Id.edit_last_name).RequestFocus();
        }
        private void TranslateView() {

        }

        private void BindDataToView() {
            if (Question == null || _boxRoot == null) return;
            _txtQuestionLabel.Text = Question.QuestionText;
            // The handler is detached while the saved answer is written into the field, so filling
            // the view neither rebuilds UserAnswers with new timestamps nor raises
            // OnQuestionAnswerChanged.
            _editAnswerText.TextChanged -= EditAnswerTextOnTextChanged;
            _editAnswerText.Text = UserAnswers != null && UserAnswers.Any() ? UserAnswers.FirstOrDefault().UserAnswerText : string.Empty;
            _editAnswerText.TextChanged += EditAnswerTextOnTextChanged;
            // IsEditable is read here, so it must be set before binding to take effect. Dropping
            // the key listener and focusability leaves the text visible, in gray, but not
            // editable.
            if (!IsEditable) {
                _editAnswerText.KeyListener = null;
                _editAnswerText.Focusable = false;
                _editAnswerText.SetCursorVisible(false);
                _editAnswerText.SetTextColor(new Android.Graphics.Color(ContextCompat.GetColor(Context, Resource.Color.brand_color_primary_gray)));
                _boxRoot.Click += ShowDisabledDialog;
                _editAnswerText.Click += ShowDisabledDialog;
            }
        }

        private void EditAnswerTextOnTextChanged(object sender, TextChangedEventArgs textChangedEventArgs) {
            if (Question == null) {
                Logger.Warning("EditAnswerTextOnTextChanged", "Question is null");
                return;
            }
            // Free-text questions store the typed text against the question's first answer, so
            // Question.Answers needs at least one entry.
            AnswerViewModel answerViewModel = Question.Answers[0];
            string answer = _editAnswerText.Text;
            if (!string.IsNullOrEmpty(answer)) {
                // An existing array is reused and only its first slot is replaced; otherwise a
                // one-element array is created.
                UserAnswers = UserAnswers != null && UserAnswers.Any() ? UserAnswers : new UserAnswerViewModel[1];
                UserAnswers[0] = new UserAnswerViewModel() {
                    Answer = answerViewModel,
                    AnswerId = answerViewModel.ExternalId,
                    DatePostedUtc = DateTime.UtcNow,
                    ChangedBy = AuthManager.User.Id,
                    UserAnswerText = answer,
                    LastUpdateUtc = DateTime.UtcNow,
                    Weight = answerViewModel.Weight
                };
            } else {
                // Clearing the text drops the answer entirely, so the host receives null as
                // PickedAnswers. For example, on a required question, deleting the last character
                // sets UserAnswers to null and IsValid to false.
                UserAnswers = null;
            }
            IsValid = !Question.IsRequired || !string.IsNullOrEmpty(answer);
            QuestionAnswerChangedEventArgs eventArgs = new QuestionAnswerChangedEventArgs() {
                PickedAnswers = UserAnswers
            };
            RaiseOnQuestionAnswerChanged(eventArgs);
        }
        private void ShowDisabledDialog(object sender, EventArgs e) {
            ((AirlineReviewExperienceActivity)Activity).ShowDisabeledDialog();
        }
        private void RaiseOnQuestionAnswerChanged(QuestionAnswerChangedEventArgs args) {
            // Copying the delegate to a local before the null check keeps a concurrent unsubscribe
            // from leaving a null to invoke.
            EventHandler<QuestionAnswerChangedEventArgs> handler = OnQuestionAnswerChanged;
            if (handler != null) {
                handler(this, args);
            }
        }
    }

}
