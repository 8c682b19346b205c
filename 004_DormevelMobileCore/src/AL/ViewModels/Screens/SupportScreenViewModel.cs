/*
 * Backs the customer support screen, where contact details and business hours come from CMS
 * content with localized fallbacks. Its buttons open the FAQ and quick help form in a web view,
 * and a manage-trips section is shown according to the user's upcoming orders. Init runs when the
 * view is created and again whenever a content update finishes. The screen subscribes to that
 * update event while it is visible and unsubscribes when it disappears or is disposed. The
 * manage-trips section is rebuilt on every appearance, so its visibility and click action follow
 * the current order list.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Screens
{
    using Dormevel.Mobile.Core.AL.ViewModels.Screens;
    using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
    using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.Tabs;
    using Dormevel.Mobile.Core.AL.WebView;
    using Dormevel.Mobile.Core.BL.Data.Enums;
    using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
    using Dormevel.Mobile.Core.BL.EventsHub;
    using Dormevel.Mobile.Core.BL.Updater.Updaters.EventArgs;
    using Dormevel.Mobile.Core.Resources;
    using System;
    using System.Linq;

    public class SupportScreenViewModel : BaseScreenViewModel, ISubscriber<ContentUpdateFinishedEventArgs>
    {
        /// <summary>
        /// This is set from outside, and when it is null the single-trip click action does nothing.
        /// </summary>
        public ISupportScreenHelper SupportScreenHelper;

        protected IContentManager ContentManager { get; set; }

        private readonly IOrderManager OrderManager;

        private readonly IWebViewLauncher _webViewLauncher;

        /// <summary>
        /// Holds the navigation chosen by InitManageTripSection for the change-trip button.
        /// </summary>
        public Action OnChangeTripClick;


        /// <summary>
        /// Raised after Init has reloaded the support texts. Those properties do not raise change
        /// notifications themselves, so a view has to listen here to refresh.
        /// </summary>
        public event EventHandler UpdateContentFinished;

        public string CustomerSupportPhone { get; set; }
        public string CustomerSupportEmail { get; set; }
        public string CustomerSupportBusinessHours1 { get; set; }
        public string CustomerSupportBusinessHours2 { get; set; }
        public string CustomerSupportHolidayHours { get; set; }
        public string SaturdayTitle => AppStrings.CustomerSupport_BusinessHoursSatTxt_Title;
        public string WorkingDaysTitle => AppStrings.CustomerSupport_BusinessHoursMonFrTxt_Title;
        public string HolidaysTitle => AppStrings.CustomerSupport_HolidaysTitle;
        public string SupportByEmailButtonTitle => AppStrings.CustomerSupport_ContactSupportEmailBtn_Title;
        public string CheckFAQButtonTitle => AppStrings.CustomerSupport_CheckFAQ;
        public string QuickHelpFormButtonTitle => AppStrings.CustomerSupport_FillQuickHelpForm;
        public string EmailSupportText => AppStrings.CustomerSupport_EmailSupport;
        public string EmailSupportTimeText => AppStrings.CustomerSupport_EmailSupportTime;
        public string CustomerSupportTitle => AppStrings.CustomerSupport_Title.ToUpper();
        public string ManageTripsTitle => AppStrings.CustomerSupport_ManageTripsTitle;
        public string ChangeTripButtonTitle => AppStrings.CustomerSupport_ChangeTripBtn_Title;

        private bool _manageTripsSectionVisible;
        public bool ManageTripsSectionVisible
        {
            get => _manageTripsSectionVisible;
            set
            {
                _manageTripsSectionVisible = value;
                // Unlike the support texts, this property notifies the view on each set.
                RaisePropertyChanged(() => ManageTripsSectionVisible);
            }
        }

        public SupportScreenViewModel(
            Utils.Logger.Contracts.ILogger logger,
            IContentManager contentManager,
            IOrderManager orderManager,
            IWebViewLauncher webViewLauncher)
        {
            Logger = logger;
            ContentManager = contentManager;
            OrderManager = orderManager;
            _webViewLauncher = webViewLauncher;
        }

        public override void ViewCreated()
        {
            base.ViewCreated();

            Init();
        }
      
        public override void ViewAppeared()
        {
            base.ViewAppeared();

            // Because the screen subscribes only while visible, content updates that arrive
            // off-screen are not applied by this instance.
            EventHub.Subscribe<ContentUpdateFinishedEventArgs>(this);

            // Re-evaluated on every appearance so the section reflects orders added or removed
            // since the last visit.
            InitManageTripSection();
        }

        public override void ViewDisappeared()
        {
            base.ViewDisappeared();

            EventHub.Unsubscribe<ContentUpdateFinishedEventArgs>(this);
        }

        public void OnCheckFAQButtonClick()
        {
            // The FAQ and quick help pages open without the auth parameter, with the top bar
            // forced on and no confirmation on back.
            var arg = new UrlWebViewArguments(GlobalConstants.WebSite.FAQ)
            {
                AddAuthParam = false,
                ForceShowingTopBar = true,
                ConfirmBackAction = false
            };
            _webViewLauncher.LaunchWebView(arg);
        }

        public void OnQuickHelpFormButtonClick()
        {
            var arg = new UrlWebViewArguments(GlobalConstants.WebSite.QuickHelpForm)
            {
                AddAuthParam = false,
                ForceShowingTopBar = true,
                ConfirmBackAction = false
            };
            _webViewLauncher.LaunchWebView(arg);
        }

        private void Init()
        {
            // Each of the five values falls back to its localized default when the CMS returns
            // null or an empty string, though whitespace alone still counts as content. Holiday
            // hours are read from the Sun key.
            var customerSuporttPhoneContent = ContentManager.GetStringValue(BRIRIBEX.Cms.CmsDBClient.HelperObjects.MobileTopicKeyEnum.Mobile_CustSupport_Phone);
            CustomerSupportPhone = string.IsNullOrEmpty(customerSuporttPhoneContent) ? AppStrings.CustomerSupport_Phone_DefaultValue : customerSuporttPhoneContent;

            var customerSupporttEmailContent = ContentManager.GetStringValue(BRIRIBEX.Cms.CmsDBClient.HelperObjects.MobileTopicKeyEnum.Mobile_CustSupport_Email);
            CustomerSupportEmail = string.IsNullOrEmpty(customerSupporttEmailContent) ? AppStrings.CustomerSupport_Email_DefaultValue : customerSupporttEmailContent;

            var customerSupportBusinessHoursMonFr = ContentManager.GetStringValue(BRIRIBEX.Cms.CmsDBClient.HelperObjects.MobileTopicKeyEnum.Mobile_CustSupport_MonFr);
            CustomerSupportBusinessHours1 = string.IsNullOrEmpty(customerSupportBusinessHoursMonFr) ? AppStrings.CustomerSupport_BusinessHours_MonFr_DefaulValue : customerSupportBusinessHoursMonFr;

            var customerSupportBusinessHoursSat = ContentManager.GetStringValue(BRIRIBEX.Cms.CmsDBClient.HelperObjects.MobileTopicKeyEnum.Mobile_CustSupport_Sat);
            CustomerSupportBusinessHours2 = string.IsNullOrEmpty(customerSupportBusinessHoursSat) ? AppStrings.CustomerSupport_BusinessHours_Sat_DefaulValue : customerSupportBusinessHoursSat;

            var customerSupportHolidays = ContentManager.GetStringValue(BRIRIBEX.Cms.CmsDBClient.HelperObjects.MobileTopicKeyEnum.Mobile_CustSupport_Sun);
            CustomerSupportHolidayHours = string.IsNullOrEmpty(customerSupportHolidays) ? AppStrings.CustomerSupport_HolidaysHours_DefaultValue : customerSupportHolidays;
        }

        public void InitManageTripSection()
        {
            var orders = OrderManager.GetAllUpcomings();

            // A null or empty list hides the section and leaves OnChangeTripClick as it was.
            if (orders == null || orders.Count == 0)
            {
                ManageTripsSectionVisible = false;
                return;
            }
            else if (orders.Count == 1)
            {
                var upcoming = orders.FirstOrDefault();

                if (upcoming != null)
                {
                    // With exactly one upcoming order, the button goes straight to that trip's
                    // details as a personal order.
                    OnChangeTripClick = new Action(() =>
                    {
                        SupportScreenHelper?.NavigateToTripDetails(upcoming.OrderId, OwnerTypeEnum.Personal);
                    });
                }
            }
            else
            {
                // With two or more orders, the navigator first returns to the root and then opens
                // the upcoming trips tab, so the tab is reached from a clean stack.
                OnChangeTripClick = new Action(async () =>
                {
                    await Navigator.BackToRoot();
                    await Navigator.NavigateTo(new NestedTab(NestedNavigationTab.TripsUpcoming, null));

                });
            }

            ManageTripsSectionVisible = true;
        }

        public void HandleEvent(ContentUpdateFinishedEventArgs message)
        {
            // Init runs before the event is raised so that listeners read the refreshed values.
            Init();

            UpdateContentFinished?.Invoke(this, message);
        }

        protected override void Dispose(bool disposing)
        {
            // Only an explicit dispose unsubscribes, and a call with disposing false does nothing.
            if (!disposing)
            {
                return;
            }

            EventHub.Unsubscribe<ContentUpdateFinishedEventArgs>(this);
        }
    }
}
