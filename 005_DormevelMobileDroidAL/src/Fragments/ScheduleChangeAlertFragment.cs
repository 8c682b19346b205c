/*
 * Shows a schedule-change alert box with a message and up to two buttons. State arrives through
 * the CanDecline, TextMessage, IsShown and AlertModel setters, each of which rebinds the view.
 * BindDataToView does nothing until OnCreateView has found the views, and InitView then binds
 * whatever was set earlier. When an alert model is displayed, its button titles and a message with
 * tappable route links replace the plain text. Button taps and link taps are passed out through
 * the public events.
 */
using System;
using Android.OS;
using Android.Text;
using Android.Text.Method;
using Android.Widget;
using AndroidX.Fragment.App;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.Models.AcknowledgementPanel;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Droid.AL.CustomUI;

namespace Dormevel.Mobile.Droid.AL.Fragments
{
    public class ScheduleChangeAlertFragment : BaseFragment
    {
        // MARK: - Private
        private bool _canDecline;
        /// <summary>
        /// Plain message, used only when no displayed alert model is set.
        /// </summary>
        private string _textMessage;
        private bool _isShown;
        /// <summary>
        /// Set only by the AlertModel setter; decides whether the right button raises SupportClick
        /// or GotItClick.
        /// </summary>
        private bool _isOnlyIssuedScheduleChange;

        // MARK: - Public
        public AlertModel _alertModel;

        // MARK: - Views
        private LinearLayout _boxRoot;
        private TextView _txtMessage;
        private TextView _txtLearnMoreButton;
        private TextView _txtGotItButton;

        // MARK: - Events
        public event Action GotItClick;
        public event Action DeclineClick;
        public event Action SupportClick;
        /// <summary>
        /// Raised with the leg and sector index of a tapped route link in the message.
        /// </summary>
        public event RouteClick RouteOnClick;

        // MARK: - Properties
        public bool CanDecline
        {
            get
            {
                return _canDecline;
            }
            set
            {
                _canDecline = value;
                BindDataToView();
            }
        }

        public string TextMessage
        {
            get
            {
                return _textMessage;
            }
            set
            {
                _textMessage = value;
                BindDataToView();
            }
        }

        public bool IsShown
        {
            get
            {
                return _isShown;
            }
            set
            {
                _isShown = value;
                BindDataToView();
            }
        }

        public AlertModel AlertModel
        {
            get
            {
                return _alertModel;
            }
            set
            {
                _alertModel = value;
                // A hidden alert only clears the shown flag, so CanDecline, the message and the
                // issued-only flag keep their earlier values. A displayed alert copies all three
                // from the model; for example, a model whose left button is not visible hides the
                // decline button.
                if (!_alertModel.IsAlertDisplayed)
                {
                    _isShown = false;
                    BindDataToView();
                }
                else
                {
                    _isShown = true;
                    _canDecline = _alertModel.LeftButton.IsVisible;
                    _textMessage = _alertModel.AlertMessage;
                    _isOnlyIssuedScheduleChange = _alertModel.IsOnlyIssuedScheduleChange;
                    BindDataToView();
                }
            }
        }

        // MARK: - Lifecycle
        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.ScheduleChangeAlert, container, false);
            InitView(view);
            return view;
        }

        // MARK: - Setup
        private void InitView(Android.Views.View view)
        {
            RegisterElements(view);
            RegisterEvents();
            // Sets default button titles; BindDataToView runs after this, so titles from a
            // displayed alert model override them.
            TranslateView();
            BindDataToView();
        }

        // MARK: - Registration
        private void RegisterElements(Android.Views.View view)
        {
            _boxRoot = view.FindViewById<LinearLayout>(Resource.Id.screenScheduleChangeAlert_rootBox);
            _txtMessage = view.FindViewById<TextView>(Resource.Id.screenScheduleChangeAlert_txt_Message);
            _txtLearnMoreButton = view.FindViewById<TextView>(Resource.Id.screenScheduleChangeAlert_btn_LearnMore);
            _txtGotItButton = view.FindViewById<TextView>(Resource.Id.screenScheduleChangeAlert_btn_GotIt);
        }

        private void RegisterEvents()
        {
            _txtLearnMoreButton.Click += LeftButtonOnClick;
            _txtGotItButton.Click += RightButtonOnClick;
        }

        // MARK: - Translate
        private void TranslateView()
        {
            _txtLearnMoreButton.Text = AppStrings.ScheduleChangeAlert_LearnMoreBtn_Title;
            _txtGotItButton.Text = AppStrings.ScheduleChangeAlert_GotItBtn_Title;
        }

        private void BindDataToView()
        {
            // Checking the root alone is enough, since RegisterElements assigns all four views
            // together.
            if (_boxRoot == null) return;
            _boxRoot.Visibility = IsShown ? Android.Views.ViewStates.Visible : Android.Views.ViewStates.Gone;
            _txtLearnMoreButton.Visibility = CanDecline ? Android.Views.ViewStates.Visible : Android.Views.ViewStates.Gone;

            if (_alertModel != null && _alertModel.IsAlertDisplayed)
            {
                _txtGotItButton.Text = _alertModel.RightButton.Title;
                _txtLearnMoreButton.Text = _alertModel.LeftButton.Title;

                var ss = new SpannableString(_alertModel.AlertMessage);

                foreach (var routeLink in _alertModel.RouteLinks)
                {
                    // Each route link becomes a clickable span from Position to Position plus
                    // TextLenght, so a link at 10 with length 5 covers characters 10 to 14. Each
                    // lambda captures its own routeLink, so a tap reports that link's leg and
                    // sector.
                    ss.SetSpan(new CustomClickableSpan(new Action<Android.Views.View>((v) =>
                    {
                        RouteOnClick?.Invoke(routeLink.LegIndex, routeLink.SectorIndex);
                    })), routeLink.Position, routeLink.Position + routeLink.TextLenght, SpanTypes.ExclusiveExclusive);
                }

                // Without LinkMovementMethod the TextView does not pass taps to the clickable
                // spans.
                _txtMessage.MovementMethod = LinkMovementMethod.Instance;
                _txtMessage.TextFormatted = ss;
            } else
            {
                // Falls back to the plain TextMessage, without link spans, when no alert model is
                // displayed.
                _txtMessage.Text = TextMessage;
            }

        }

        // MARK: - UI Actions
        private void RightButtonOnClick(object sender, EventArgs eventArgs)
        {
            // The right button's event depends on the flag copied from the alert model.
            if (_isOnlyIssuedScheduleChange)
            {
                SupportClick?.Invoke();
            } else
            {
                GotItClick?.Invoke();
            }
        }

        private void LeftButtonOnClick(object sender, EventArgs eventArgs)
        {
            DeclineClick?.Invoke();
        }

        // MARK: - Delegate / EventHandler
        public delegate void RouteClick(int legIndex, int sectorIndex);
    }
}
