/*
 * Shows an exchange-information screen driven by an ExchangeInfoScreen view model. The screen has
 * a rules block (a banner, a bullet list of content lines and a continue button) and an optional
 * contact-us block. Both blocks start hidden and are filled only once the view model reports
 * DataPrepared. That happens either at view creation, if the data is already there, or later
 * through a property-change notification posted to the UI thread. Click handlers are attached in
 * OnResume and detached in OnPause, so taps reach the view model only while the fragment is
 * resumed. The loading spinner follows IsLoading.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.Screens;
using Dormevel.Mobile.Droid.AL.CustomUI;
using Dormevel.Mobile.Droid.AL.Fragments.Common;
using Dormevel.Mobile.Droid.AL.Fragments.Utils.InsetAppliers;
using Dormevel.Mobile.Droid.AL.Navigation.Contracts;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;
using Dormevel.Mobile.Droid.AL.Utils.ViewOutletResolver;
using AlertDialog = Android.App.AlertDialog;
namespace Dormevel.Mobile.Droid.AL.Fragments
{
    public class ExchangeInfoFragment : BaseFragment<ExchangeInfoScreen>, IMenuViewProvider
    {
        #region Fields

        #region Views

        #region UI Widgets

        /// <summary>
        /// Each property below is tagged with the layout id of the widget it represents.
        /// </summary>
        [ViewOutlet(Resource.Id.tv_title)]
        public TextView Title { get; set; }

        [ViewOutlet(Resource.Id.iv_back)]
        public ImageView BackIcon { get; set; }
        [ViewOutlet(Resource.Id.ib_more)]
        public ImageButton MoreMenuButton { get; set; }

        [ViewOutlet(Resource.Id.btn_continue)]
        public Button ContinueButton { get; set; }
        [ViewOutlet(Resource.Id.btn_contact_us)]
        public Button ContactUsButton { get; set; }

        [ViewOutlet(Resource.Id.txt_contact_us)]
        public TextView TxtContactUsInfo { get; set; }
        [ViewOutlet(Resource.Id.txt_rules_title)]
        public TextView TxtRulesTitle { get; set; }

        [ViewOutlet(Resource.Id.linearLayout_rules_list)]
        public LinearLayout RulesListContainer { get; set; }

        [ViewOutlet(Resource.Id.constraintlayout_contact_us)]
        public ConstraintLayout ContactUsContainer { get; set; }
        [ViewOutlet(Resource.Id.constraintlayout_rules)]
        public ConstraintLayout RulesMainContainer { get; set; }

        [ViewOutlet(Resource.Id.freeChangeView)]
        public FreeChangeView ExchangeWaiverView { get; set; }

        #endregion

        #endregion

        #endregion

        #region Properties

        #region IMenuViewProvider implementation

        /// <summary>
        /// The more-menu button is the view that IMenuViewProvider consumers point a menu at.
        /// </summary>
        public View ViewToPoint => MoreMenuButton;

        #endregion

        #endregion

        public static ExchangeInfoFragment NewInstance()
        {
            return new ExchangeInfoFragment();
        }

        #region Overrides

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Passing false leaves attaching the inflated view to the fragment machinery; the
            // container only supplies layout parameters.
            return inflater.Inflate(Resource.Layout.ExchangeInfoScreen, container, false);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            InitView();

            // Handles data that was prepared before the view existed, when the DataPrepared
            // notification had no views to fill.
            if (ViewModel.DataPrepared) OnDataPrepared();
        }

        public override void OnResume()
        {
            base.OnResume();
            // Paired with the removal in OnPause, so each resume adds every handler exactly once.
            RegisterEvents();
        }
        public override void OnPause()
        {
            base.OnPause();
            UnregisterEvents();
        }

        #endregion

        /// <summary>
        /// The toolbar is offset by system insets as a margin, with the second offset kind set to
        /// None.
        /// </summary>
        protected override ViewOffsetInfo[] GetViewOffsetsInfo() => new[]
        {
            new ViewOffsetInfo(
                Resource.Id.toolbar,
                InsetApplier.OffsetType.Margin,
                InsetApplier.OffsetType.None
            ),
        };

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            switch (propertyName)
            {
                case nameof(ExchangeInfoScreen.IsLoading):
                    RefreshLoaderState();
                    break;
                case nameof(ExchangeInfoScreen.DataPrepared):
                    // The notification may arrive off the UI thread, so the view work is posted
                    // through RunOnUiThread. If the fragment has no Activity, the update is
                    // skipped.
                    Activity?.RunOnUiThread(OnDataPrepared);
                    break;
            }
        }

        #region Private methods
        private void InitView()
        {
            Title.Text = ViewModel.ScreenTitle;
            // Both content blocks stay hidden until OnDataPrepared shows them.
            SetupDefaultState();

            RefreshLoaderState();
        }

        private void SetupDefaultState()
        {
            RulesMainContainer.Visibility = ViewStates.Gone;
            ContactUsContainer.Visibility = ViewStates.Gone;
        }

        private void SetupRulesContainer()
        {
            RulesMainContainer.Visibility = ViewStates.Visible;
            // The banner is bound before the texts. Its own Bind call decides whether it is
            // visible.
            SetupExchangeWaiverView();
            TxtRulesTitle.Text = ViewModel.ContentTitle;
            ContinueButton.Text = ViewModel.ContinueButtonTitle;

            // Content lines are appended to whatever the list container already holds; nothing is
            // removed first.
            BindContentLines();
        }

        private void SetupContactUsContainer()
        {
            // ShowContactUsBlock maps to Visible or Gone, and the texts are set only when the
            // block is shown.
            ContactUsContainer.Visibility = ViewModel.ShowContactUsBlock.GetVisibilityOrGone();

            if (ContactUsContainer.Visibility == ViewStates.Visible)
            {
                ContactUsButton.Text = ViewModel.ContactUsButtonTitle;
                TxtContactUsInfo.Text = ViewModel.ContactUsText;
            }
        }

        private void SetupExchangeWaiverView()
        {
            ExchangeWaiverView.Bind(ViewModel.BannerModel);

            // The banner background is applied only if Bind left the banner visible.
            if (ExchangeWaiverView.Visibility == ViewStates.Visible)
            {
                ExchangeWaiverView.SetBackgroundResource(Resource.Color.rules_banner_bg);
            }
        }

        private void BindContentLines()
        {
            foreach (var contentLine in ViewModel.ContentLines)
            {
                // Each line spans the full width and wraps its height, so the lines stack one
                // below another in ViewModel order.
                var viewLayout = new LinearLayout.LayoutParams(
                    LinearLayout.LayoutParams.MatchParent,
                    LinearLayout.LayoutParams.WrapContent);
                // A new BulletTextView is created for every content line and bound to that single
                // line.
                var bulletTextView = new BulletTextView(this.Context)
                {
                    LayoutParameters = viewLayout
                };
                bulletTextView.Bind(contentLine);
                RulesListContainer.AddView(bulletTextView);
            }
        }

        private void OnDataPrepared()
        {
            // The rules block is made visible unconditionally, while the contact-us block depends
            // on the view model flag.
            SetupRulesContainer();
            SetupContactUsContainer();
        }
        private void RefreshLoaderState()
        {
            SetLoadingSpinnerVisible(ViewModel.IsLoading);
        }

        private void RegisterEvents()
        {
            ContinueButton.Click += ContinueButton_Click;
            ContactUsButton.Click += ContactUsButton_Click;
            BackIcon.Click += BackIcon_Click;
            MoreMenuButton.Click += MoreMenuButton_Click;
        }

        private void UnregisterEvents()
        {
            ContinueButton.Click -= ContinueButton_Click;
            ContactUsButton.Click -= ContactUsButton_Click;
            BackIcon.Click -= BackIcon_Click;
            MoreMenuButton.Click -= MoreMenuButton_Click;
        }

        /// <summary>
        /// This handler and the three below only forward the tap to the matching view model call.
        /// </summary>
        private void BackIcon_Click(object sender, System.EventArgs e)
        {
            ViewModel.NavigateBack();
        }

        private void ContactUsButton_Click(object sender, System.EventArgs e)
        {
            ViewModel.OnContactUsClick();
        }

        private void ContinueButton_Click(object sender, System.EventArgs e)
        {
            ViewModel.OnContinueClick();
        }

        private void MoreMenuButton_Click(object sender, System.EventArgs e)
        {
            ViewModel.ShowMenu();
        }
        #endregion
    }
}
