/*
 * Shows a five-star rating question, maps the chosen star count onto one of the question's first
 * five answers and reports it as the user's answer. InitializeControl and OnCreateView both end in
 * BindDataToView. It waits until both the question and the views exist, builds the caption and
 * icon tables in TranslateView and restores any saved rating. A user change on the bar replaces
 * slot 0 of UserAnswers, marks the control valid, raises OnQuestionAnswerChanged and refreshes the
 * icon and caption through BindRating. When the question has fewer than five answers, the activity
 * is closed with an error toast.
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
    internal class ReviewQuestionRatingStarsFragment : BaseFragment, IReviewControl {
        LinearLayout _boxRoot;
        TextView _txtQuestionLabel;
        RatingBar _ratingStarsBar;
        ImageView _imgCurrentRatingIcon;
        TextView _txtCurrentRatingValue;
        /// <summary>
        /// Captions and star icons are indexed by rating minus one, so entry 0 goes with one star.
        /// Both tables are filled only when the question has at least five answers.
        /// </summary>
        string[] _rateStringValues;
        int[] _rateImageResources;
        public static ReviewQuestionRatingStarsFragment GetInstance() {
            return new ReviewQuestionRatingStarsFragment();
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
            View view = inflater.Inflate(Resource.Layout.airline_review_question_rating_stars_fragment, container, false);
            InitView(view);
            return view;
        }
        public override void OnDestroyView() {
            _ratingStarsBar.RatingBarChange -= RatingStarsBarOnRatingBarChange;
            base.OnDestroyView();
        }
        void InitView(View view) {
            RegisterElements(view);
            RegisterEvents();
            BindDataToView();
        }
        void RegisterElements(View view) {
            _boxRoot = view.FindViewById<LinearLayout>(Resource.Id.box_root);
            _txtQuestionLabel = view.FindViewById<TextView>(Resource.Id.txt_question_label);
            _ratingStarsBar = view.FindViewById<RatingBar>(Resource.Id.rating_stars_bar);
            _imgCurrentRatingIcon = view.FindViewById<ImageView>(Resource.Id.img_current_rating_icon);
            _txtCurrentRatingValue = view.FindViewById<TextView>(Resource.Id.txt_current_rating_value);
        }
        void RegisterEvents() {
            _ratingStarsBar.RatingBarChange += RatingStarsBarOnRatingBarChange;
        }
        void TranslateView() {
            // The bar has five positions and each needs its own answer, so a shorter list is
            // treated as unrenderable and the hosting activity is closed.
            if (Question.Answers.Length < 5) {
                Logger.Error($"{nameof(ReviewQuestionRatingStarsFragment)}.{nameof(TranslateView)}()", "Not enough answers for render.");
                AlertUtils.ShowToast(Activity, AppStrings.Error_SomethingWentWrong_Message, GravityFlags.Center, ToastLength.Long);
                Activity.Finish();
            } else {
                _rateStringValues = new string[] {
                    Question.Answers[0].AnswerText,
                    Question.Answers[1].AnswerText,
                    Question.Answers[2].AnswerText,
                    Question.Answers[3].AnswerText,
                    Question.Answers[4].AnswerText
                };
                _rateImageResources = new[] {
                    Resource.Mipmap.star1,
                    Resource.Mipmap.star2,
                    Resource.Mipmap.star3,
                    Resource.Mipmap.star4,
                    Resource.Mipmap.star5
                };
            }
        }
        void BindDataToView() {
            if (Question == null || _boxRoot == null) return;
            TranslateView();
            // Stops binding once TranslateView has closed the activity for a short answer list.
            if (Question.Answers.Length < 5) return;
            _txtQuestionLabel.Text = Question.QuestionText;
            if (UserAnswers != null && UserAnswers.Any()) {
                UserAnswerViewModel userAnswerViewModel = UserAnswers.FirstOrDefault();
                // The saved weight is truncated to whole stars. For example, a weight of 4
                // restores four stars, and 3.7 shows three.
                if (userAnswerViewModel != null) _ratingStarsBar.Rating = (float)(int)userAnswerViewModel.Weight;
            }
            // Disabling the bar blocks rating changes. Taps on the box or the bar open the
            // activity's disabled dialog instead.
            if (!IsEditable) {
                _ratingStarsBar.Enabled = false;
                _boxRoot.Click += ShowDisabledDialog;
                _ratingStarsBar.Click += ShowDisabledDialog;
            }
            BindRating();
        }
        void BindRating() {
            // A rating of 0 means nothing is picked yet, so the icon and caption keep their layout
            // defaults. For example, a rating of 3 gives index 2, which selects star3 and the
            // third answer's text.
            if (_ratingStarsBar.Rating < 1) return;
            _imgCurrentRatingIcon.SetImageResource(_rateImageResources[(int)_ratingStarsBar.Rating - 1]);
            _txtCurrentRatingValue.Text = _rateStringValues[(int)_ratingStarsBar.Rating - 1];
        }
        private void RatingStarsBarOnRatingBarChange(object sender, RatingBar.RatingBarChangeEventArgs ratingBarChangeEventArgs) {
            // Programmatic changes arrive with FromUser false and are ignored, including the reset
            // to one star below.
            if (Question == null || !ratingBarChangeEventArgs.FromUser) return;
            // A rating below one is raised to one star, so every user choice maps to a valid
            // answer index.
            if (ratingBarChangeEventArgs.Rating < 1) {
                _ratingStarsBar.Rating = 1;
            }
            var index = (int)_ratingStarsBar.Rating - 1;
            // Rating n selects Answers[n - 1], and the stored Weight is the star count itself
            // rather than the answer's own weight.
            AnswerViewModel answerViewModel = Question.Answers[index];
            UserAnswers = UserAnswers != null && UserAnswers.Any() ? UserAnswers : new UserAnswerViewModel[1];
            UserAnswers[0] = new UserAnswerViewModel() {
                Answer = answerViewModel,
                AnswerId = answerViewModel.ExternalId,
                DatePostedUtc = DateTime.UtcNow,
                ChangedBy = AuthManager.User.Id,
                UserAnswerText = answerViewModel.AnswerText,
                LastUpdateUtc = DateTime.UtcNow,
                Weight = _ratingStarsBar.Rating
            };
            QuestionAnswerChangedEventArgs eventArgs = new QuestionAnswerChangedEventArgs() {
                PickedAnswers = UserAnswers
            };
            // Any user-picked rating answers the question, so IsValid becomes true without
            // checking IsRequired.
            IsValid = true;
            RaiseOnQuestionAnswerChanged(eventArgs);
            BindRating();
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
