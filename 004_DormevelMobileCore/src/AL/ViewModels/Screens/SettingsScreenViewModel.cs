/*
 * Backs the settings screen with a working copy of AppSettings, which Init loads. Display strings
 * and flags are derived from that copy. Each Set method changes one field and writes it through
 * IAppSettingsManager; the copy is then replaced by a clone of the stored result, and
 * SettingsDataPrepared is published. While the view is visible, the class listens for
 * SystemSettingsSynced, and for UpdateFinishedEventArgs about currency rates or the user profile,
 * and re-runs Init on either. Properties that read _appSettings need Init to have run first.
 * Analytics, device info and settings-sync services are resolved from App.IoCContainer on first
 * use.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.Device.Contracts;
using Dormevel.Mobile.Core.AL.Settings.Managers.Contracts;
using Dormevel.Mobile.Core.AL.Settings.Models;
using Dormevel.Mobile.Core.AL.ViewModels.EventMessages;
using Dormevel.Mobile.Core.BL.ABTesting.Enums;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Core.BL.Updater.Updaters.EventArgs;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils;
using Dormevel.Mobile.Core.Utils.Analytics;
using Dormevel.Mobile.Core.Utils.Dialogs;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens
{
    public class SettingsScreenViewModel : BaseScreenViewModel,
                                           ISubscriber<UpdateFinishedEventArgs>,
                                           ISubscriber<SystemSettingsSynced>
    {
        #region Private members

        /// <summary>
        /// ViewAppeared can run many times; this flag limits the open-screen analytics event to
        /// once per instance.
        /// </summary>
        private bool _openEventTracked;
        private readonly IAuthenticationManager _authManager;
        private readonly ICurrencyRatesManager _currencyRatesManager;
        private IAnalyticsTracker _analyticsTracker;
        private AnalyticsUserPropertiesManager _analyticsPropsManager;
        private IDeviceInfoService _deviceInfo;
        private ISystemSettingsSyncer _systemSettingsSyncer;
        private AppSettings _appSettings;
        /// <summary>
        /// Each of these resolves its service on first access and keeps it in the backing field for
        /// later reads.
        /// </summary>
        private IAnalyticsTracker AnalyticsTracker => _analyticsTracker ?? (_analyticsTracker = App.IoCContainer.Resolve<IAnalyticsTracker>());
        private AnalyticsUserPropertiesManager AnalyticsUserProperties => _analyticsPropsManager ?? (_analyticsPropsManager = App.IoCContainer.Resolve<AnalyticsUserPropertiesManager>());
        private IDeviceInfoService DeviceInfo => _deviceInfo ?? (_deviceInfo = App.IoCContainer.Resolve<IDeviceInfoService>());
        private ISystemSettingsSyncer SystemSettingsSyncer => _systemSettingsSyncer ?? (_systemSettingsSyncer = App.IoCContainer.Resolve<ISystemSettingsSyncer>());
        #endregion
        public IAppSettingsManager SettingsManager { get; private set; }

        /// <summary>
        /// Maps the IsMetricMeasurement flag to a label: false gives the imperial text and true
        /// gives the metric text. Both keys are filled in the constructor, so UnitsSelectedText can
        /// index it without a lookup failure.
        /// </summary>
        public Dictionary<bool, string> Units;

        private BL.Data.Models.Account User => _authManager.User;

        public string UserName
        {
            get
            {
                if (User?.UserProfile?.UserInfo == null)
                    return AppStrings.DefaultEmptyValue;

                // Missing name parts become empty strings but both spaces stay. For example,
                // "Ann", no middle name and "Lee" gives "Ann  Lee" with two spaces.
                return (User.UserProfile.UserInfo.FirstName ?? String.Empty) + " " +
                       (User.UserProfile.UserInfo.MiddleName ?? String.Empty) + " "  +
                       (User.UserProfile.UserInfo.LastName ?? String.Empty);
            }
        }

        public string UserEmail => User == null ? AppStrings.DefaultEmptyValue : User.Username;

        /// <summary>
        /// The amount is appended after " $"; for example, credits of 40 display as " $40".
        /// </summary>
        public string Credits => User == null ? AppStrings.DefaultEmptyValue : " $" + User.Credits;

        public string CreditsFaqUrl => String.Empty;

        public string ScreenTitle => AppStrings.Settings_Title;

        public string SignOutButtonText => AppStrings.Settings_SignOutBtn_Title;
        public Dictionary<string, string> Currencies { get; private set; }
        /// <summary>
        /// Reads the working copy, so it is only valid after Init.
        /// </summary>
        public string CurrencySelectedISO => _appSettings.CurrencyId;
        public string CurrencySelectedText => GetCurrencySelectedText();
        public bool IsNoCurrenciesAvailable { get; private set; }
        private string NoCurrenciesAvailableMessage => AppStrings.None;
        public string CurrencySettingsTitle = AppStrings.Currency;

        #region Units

        public string UnitsCategoryTitle => AppStrings.Settings_TimeAndUnitsCategory_Title;
        public string UnitsSettingsTitle => AppStrings.Settings_UnitsSystem_Title;
        public bool IsMetricUnitsSelected => _appSettings.IsMetricMeasurement;
        public string UnitsSelectedText => Units[IsMetricUnitsSelected];
        private string UnitsImperialDescription => AppStrings.Settings_UnitsSystem_Imperial_Title;
        private string UnitsMetricDescription => AppStrings.Settings_UnitsSystem_Metric_Title;

        #endregion

        #region Notifications

        public string NotificationCategoryTitle => AppStrings.Settings_NotificationsCategory_Title;
        public string NotificationsSettingsTitle => AppStrings.Settings_NotificationsItem_Title;
        public string PushNotificationsSettingsTitle => AppStrings.Settings_PushNotificationsItem_Title;
        public bool IsPushNotificationsEnabled => _appSettings.IsPushNotification;

        public string IsPushNotificationsEnabledText
        {
            get
            {
                if (!IsPushNotificationsEnabled)
                {
                    return AppStrings.Off;
                }

                return AppStrings.On;
            }
        }


        public bool IsReviews => _appSettings.IsReview;
        public string ReviewsSettingsTitle => AppStrings.Settings_RevievsItem_Title;

        #endregion

        #region Calendar
        public bool IsCalendarSync => _appSettings.IsCalendarSyncFlight;

        public string CalendarCategoryTitle => AppStrings.Settings_CalendarCategory_Title.ToUpper();
        public string CalendarSyncSettingsTitle => AppStrings.Settings_CalendarSyncFlights_Title;
        #endregion

        #region Search Results
        public string FlightSearchHeader => AppStrings.Settings_FSR_Header;
        public string SearchResultsTypeTitle => AppStrings.Settings_FSR_ResultsDisplayTitle;
        public string CurrentSelectedResultsType => GetSearchResultsTypeTitle(_appSettings.SearchResultsType);
        public bool IsPackageResultsSelected => _appSettings.IsPackageSearchResults;
        /// <summary>
        /// true maps to the Package label and false to the PerLeg label, matching the
        /// IsPackageResultsSelected flag.
        /// </summary>
        public Dictionary<bool, string> SearchResultsOptions { get; private set; }

        #endregion

        #region Version
        public string VersionTitle => AppStrings.Settings_version_title;
        #endregion

        /// <summary>
        /// Only the two label dictionaries are built here; settings and currencies load in Init.
        /// </summary>
        public SettingsScreenViewModel(IAppSettingsManager settingsManager,
                                       ICurrencyRatesManager currencyRatesManager, IAuthenticationManager authManager)
        {
            SettingsManager = settingsManager;
            _authManager = authManager;
            _currencyRatesManager = currencyRatesManager;
            InitializeUnits();
            InitializeSearchResultsOptions();
        }

        /// <summary>
        /// Subscriptions come before the sync starts, so a SystemSettingsSynced event raised by it
        /// can reach HandleEvent. The Task from SyncSystemSettings is not awaited.
        /// </summary>
        public override void ViewAppeared()
        {
            base.ViewAppeared();
            EventHub.Subscribe<SystemSettingsSynced>(this);
            EventHub.Subscribe<UpdateFinishedEventArgs>(this);
            SyncSystemSettings();
            if (!_openEventTracked)
            {
                AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.OpenSettingsScreen);
                _openEventTracked = true;
            }
        }

        /// <summary>
        /// Unsubscribing while hidden stops these events from re-running Init for a view that is
        /// not shown.
        /// </summary>
        public override void ViewDisappeared()
        {
            base.ViewDisappeared();
            EventHub.Unsubscribe<SystemSettingsSynced>(this);
            EventHub.Unsubscribe<UpdateFinishedEventArgs>(this);
        }

        public override void ViewDestroy()
        {
            base.ViewDestroy();
            EventHub.Unsubscribe(this);
        }

        /// <summary>
        /// Reloads settings and currencies, then publishes SettingsDataPrepared. Both event
        /// handlers call this method as well as the view.
        /// </summary>
        public void Init()
        {
            _appSettings = SettingsManager.GetSettings();
            InitializeCurrencies();
            EventHub.Publish(new SettingsDataPrepared());
        }

        public void SetIsPackageResults(bool isPackage)
        {
            try
            {
                // An unchanged value returns early, so no write, analytics event or user-property
                // update happens.
                if (_appSettings.IsPackageSearchResults == isPackage)
                    return;

                _appSettings.IsPackageSearchResults = isPackage;

                UpdateSettings(_appSettings);
                // The type is read from _appSettings after UpdateSettings has replaced it, so the
                // event reports the stored mode, lowercased (for example, Package becomes
                // "package").
                AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.SettingsToggleSearchResultsType,
                    new Dictionary<string, string>
                    {
                        { GlobalConstants.AnalyticsEvents.SettingsSearchResultsTypeModeKey,  _appSettings.SearchResultsType.ToString().ToLowerInvariant()}
                    });

                AnalyticsUserProperties.PublishSearchResultsABTestingMode(_appSettings.SearchResultsType);

            }
            catch (Exception ex)
            {
                ShowSomethingWentWrong(null, ex);
            }
        }

        public void SetCurrency(string currencyISO)
        {
            // A null or empty code is ignored and leaves the current currency unchanged.
            if(string.IsNullOrEmpty(currencyISO))
                return;

            try
            {
                _appSettings.CurrencyId = currencyISO;
                UpdateSettings(_appSettings);
            }
            catch (Exception ex)
            {
                ShowSomethingWentWrong(null, ex);
            }
        }

        public void SetIsMetricUnits(bool isMetric)
        {
            try
            {
                // Unlike SetIsPackageResults, these setters write even when the value is
                // unchanged.
                _appSettings.IsMetricMeasurement = isMetric;
                UpdateSettings(_appSettings);
            }
            catch (Exception ex)
            {
                ShowSomethingWentWrong(null, ex);
            }
        }

        public void SetIsPushNotifications(bool isPushNotifications)
        {
            try
            {
                _appSettings.IsPushNotification = isPushNotifications;
                UpdateSettings(_appSettings);
            }
            catch (Exception ex)
            {
                ShowSomethingWentWrong(null, ex);
            }
        }

        public void SetIsReviews(bool isReviewsChecked)
        {
            try
            {
                // Turning reviews on requires push notifications. When push is off, a dialog is
                // shown and SettingsDataPrepared is published with IsReviews unchanged, so the
                // view can read back the old value. Turning reviews off is always written.
                if (isReviewsChecked && !IsPushNotificationsEnabled)
                {
                    AlertHelper.ShowOkDialog(AppStrings.Settings_AlertsNotAllowed_Description,
                        AppStrings.Settings_AlertsNotAllowed_Title,
                        AppStrings.Message_Ok, () => { });
                    EventHub.Publish(new SettingsDataPrepared());
                    return;
                }

                _appSettings.IsReview = isReviewsChecked;
                UpdateSettings(_appSettings);
            }
            catch (Exception ex)
            {
                ShowSomethingWentWrong(null, ex);
            }
        }

        public void SetIsCalendarSync(bool isCalendarSync)
        {
            try
            {
                _appSettings.IsCalendarSyncFlight = isCalendarSync;
                UpdateSettings(_appSettings);
            }
            catch (Exception ex)
            {
                ShowSomethingWentWrong(null, ex);
            }
        }

        /// <summary>
        /// Logout failures are logged and not rethrown, so the caller's await always completes.
        /// </summary>
        public async Task SignOut()
        {
            try
            {
                await _authManager.Logout();
            }
            catch (Exception ex)
            {
                Logger.Error("ProfileSettings.SignOut()", ex.Message, ex);
            }
        }

        public string GetApplicationVersion()
        {
            return DeviceInfo.GetAppVersion();
        }

        public void HandleEvent(SystemSettingsSynced message)
        {
            Init();
        }

        public void HandleEvent(UpdateFinishedEventArgs message)
        {
            // A null message is ignored. Only currency-rate and user-profile updates reload the
            // screen; other update types do nothing.
            if (message == null)
                return;

            if (message.Type == BL.Updater.Enums.UpdateType.CurrencyRates ||
                message.Type == BL.Updater.Enums.UpdateType.UserProfile)
            {
                Init();
            }
        }

        private Task SyncSystemSettings()
        {
            return SystemSettingsSyncer.SyncSettingsToAppSettings();
        }

        /// <summary>
        /// The working copy is replaced before publishing, so listeners of SettingsDataPrepared
        /// read the new values.
        /// </summary>
        private void UpdateSettings(AppSettings settings)
        {
            _appSettings = SettingsManager.UpdateSettings(settings).Clone();
            EventHub.Publish(new SettingsDataPrepared());
        }

        /// <summary>
        /// Any value other than PerLeg or Package gives an empty title.
        /// </summary>
        private string GetSearchResultsTypeTitle(SearchResultsType searchResultsType)
        {
            switch (searchResultsType)
            {
                case SearchResultsType.PerLeg:
                    return AppStrings.Settings_FSR_PerLeg;
                case SearchResultsType.Package:
                    return AppStrings.Settings_FSR_Package;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// The checks run in order. With no supported currencies, the None text is returned. With
        /// no selected code, None is also returned. A code that is not in Currencies gives an empty
        /// string; for example, "EUR" with only "USD" supported gives "".
        /// </summary>
        private string GetCurrencySelectedText()
        {
            if (IsNoCurrenciesAvailable)
                return NoCurrenciesAvailableMessage;

            if (CurrencySelectedISO == null)
                return AppStrings.None;

            if (Currencies.TryGetValue(CurrencySelectedISO, out string result))
                return result;

            return string.Empty;
        }

        /// <summary>
        /// Rebuilt on every Init. The key and the displayed value are both the currency code, so
        /// the selected text equals the code. A code repeated in the supported list would make Add
        /// throw.
        /// </summary>
        private void InitializeCurrencies()
        {
            Currencies = new Dictionary<string, string>();

            var supportedCurrencies = _currencyRatesManager.GetSupportedCurrencies();

            // A null or empty list sets the flag and leaves Currencies empty but not null.
            IsNoCurrenciesAvailable = supportedCurrencies == null || supportedCurrencies.Count == 0;

            if (IsNoCurrenciesAvailable)
                return;

            foreach (var currency in supportedCurrencies)
            {
                Currencies.Add(currency, currency);
            }
        }

        private void InitializeUnits()
        {
            Units = new Dictionary<bool, string>();
            Units.Add(false, UnitsImperialDescription);
            Units.Add(true, UnitsMetricDescription);
        }

        private void InitializeSearchResultsOptions()
        {
            SearchResultsOptions = new Dictionary<bool, string>
            {
                { true, GetSearchResultsTypeTitle(SearchResultsType.Package) },
                { false, GetSearchResultsTypeTitle(SearchResultsType.PerLeg)}
            };
        }
    }

}
