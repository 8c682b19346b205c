/*
 * Shows the app's settings screen: a preference list for currency, units, notifications, reviews,
 * calendar sync, search result type and a hidden testing switch, above header views for the user,
 * credits, version and sign-out. OnCreate loads the preference XML and makes this fragment the
 * listener of every control. OnViewCreated subscribes to SettingsDataPrepared, finds the header
 * views and starts the view model; each such event then redraws everything through BindDataToView
 * on the UI thread. User changes are routed by key to view model setters, and calendar sync is
 * switched on only after permission checks and a calendar picker.
 */
using System;
using System.Linq;

using Android;
using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Views;
using Android.Widget;

using AndroidX.AppCompat.Widget;
using AndroidX.Preference;

using Dormevel.Mobile.Core.AL.Calendar.Managers.Contracts;
using Dormevel.Mobile.Core.AL.Calendar.Models;
using Dormevel.Mobile.Core.AL.ViewModels.EventMessages;
using Dormevel.Mobile.Core.AL.ViewModels.Screens;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Core.Utils;
using Dormevel.Mobile.Droid.AL.Screens;
using Dormevel.Mobile.Droid.AL.Utils;
using Dormevel.Mobile.Droid.AL.Utils.Contracts;
using Dormevel.Mobile.Droid.AL.Utils.Enums;

using Java.Lang;
using Boolean = Java.Lang.Boolean;
using String = Java.Lang.String;
using Object = Java.Lang.Object;
using GlobalConstants = Dormevel.Mobile.Core.GlobalConstants;
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Droid.AL.Fragments.Settings
{
	/// <summary>
	/// Acts as the one change and click listener for all its preference controls, so
	/// OnPreferenceChange can tell controls apart only by their key.
	/// </summary>
	public class SettingsFragment :
		PreferenceFragmentCompat,
		Preference.IOnPreferenceChangeListener,
		Preference.IOnPreferenceClickListener,
		ISubscriber<SettingsDataPrepared>
	{
		/// <summary>
		/// Service fields stay null until the matching property below is first read, so code should
		/// go through the properties.
		/// </summary>
		private SettingsScreenViewModel _viewModel;
		private IPermissionUtils _permissionUtils;
		private ICalendarSyncManager _calendarSyncManager;
		private ICalendarManager _calendarManager;
		private IEventAggregator _eventHub;


		/// <summary>
		/// Keys must equal those in the preferences XML for FindPreference and the key dispatch in
		/// OnPreferenceChange to find their controls.
		/// </summary>
		private string _currencyCategoryKey;
		private string _currencyKey;
		private string _unitsCategoryKey;
		private string _unitsKey;

		private string _notificationsCategoryKey;
		private string _pushKey;
		private string _notificationsKey;

		private string _reviewsKey;

		private string _calendarCategoryKey;
		private string _calendarSyncKey;

		private string _flightSearchCategoryKey;
		private string _flightSearchKey;

		/// <summary>
		/// Looked up once in InitPreferenceControls; each must have the matching preference type in
		/// the XML, since the as-casts give null otherwise.
		/// </summary>
		private ListPreference _currencyControl;
		private ListPreference _unitsControl;
		private SwitchPreference _notificationsControl;
		private ListPreference _flightSearchControl;
		private Preference _pushControl;
		private SwitchPreference _reviewsControl;
		private SwitchPreference _calendarSyncControl;
		private string _devOptionKey;
		private string _testingEnvironmentEnablerKey;
		private SwitchPreference _testingEnvironmentEnabler;

		/// <summary>
		/// Header views, null until InitUIControls runs from OnViewCreated.
		/// </summary>
		private TextView _txtUserName;
		private TextView _txtUserEmail;
		private TextView _txtCreditsTitle;
		private TextView _txtCreditsValue;
		private ImageButton _btnCreditsInfo;
		private TextView _txtApplicationVersion;
		private TextView _txtSignOut;


		/// <summary>
		/// Each service is resolved from the IoC container on first read and cached in its field
		/// for this fragment instance.
		/// </summary>
		private SettingsScreenViewModel ViewModel => _viewModel ?? (_viewModel = App.IoCContainer.Resolve<SettingsScreenViewModel>());
		private IPermissionUtils PermissionUtils => _permissionUtils ?? (_permissionUtils = App.IoCContainer.Resolve<IPermissionUtils>());
		private ICalendarSyncManager CalendarSyncManager => _calendarSyncManager ?? (_calendarSyncManager = App.IoCContainer.Resolve<ICalendarSyncManager>());
		private ICalendarManager CalendarManager => _calendarManager ?? (_calendarManager = App.IoCContainer.Resolve<ICalendarManager>());
		private IEventAggregator EventHub => _eventHub ?? (_eventHub = App.IoCContainer.Resolve<IEventAggregator>());

		/// <summary>
		/// Each key is read from string resources on first use and then cached in its field.
		/// </summary>
		private string CurrencyCategoryKey => _currencyCategoryKey ?? (_currencyCategoryKey = Resources.GetString(Resource.String.settings_preferences_currency_category_key));
		private string CurrencyKey => _currencyKey ?? (_currencyKey = Resources.GetString(Resource.String.settings_preferences_currency_key));

		private string UnitsCategoryKey => _unitsCategoryKey ?? (_unitsCategoryKey = Resources.GetString(Resource.String.settings_preferences_units_category_key));
		private string UnitsKey => _unitsKey ?? (_unitsKey = Resources.GetString(Resource.String.settings_preferences_units_key));

		private string NotificationsCategoryKey => _notificationsCategoryKey ?? (_notificationsCategoryKey = Resources.GetString(Resource.String.settings_preferences_notifications_category_key));
		private string PushKey => _pushKey ?? (_pushKey = Resources.GetString(Resource.String.settings_preferences_notifications_push_key));
		private string NotificationsKey => _notificationsKey ?? (_notificationsKey = Resources.GetString(Resource.String.settings_preferences_notifications_key));

		private string ReviewsKey => _reviewsKey ?? (_reviewsKey = Resources.GetString(Resource.String.settings_preferences_reviews_key));

		private string CalendarCategoryKey => _calendarCategoryKey ?? (_calendarCategoryKey = Resources.GetString(Resource.String.settings_preferences_calendar_category_key));
		private string CalendarSyncKey => _calendarSyncKey ?? (_calendarSyncKey = Resources.GetString(Resource.String.settings_preferences_calendar_sync_key));

		private string FlightSearchCategoryKey => _flightSearchCategoryKey ?? (_flightSearchCategoryKey = Resources.GetString(Resource.String.settings_preferences_search_options_category_key));
		private string FlightSearchKey => _flightSearchKey ?? (_flightSearchKey = Resources.GetString(Resource.String.settings_preferences_search_options_key));

		private string DevOptionKey => _devOptionKey ?? (_devOptionKey = Resources.GetString(Resource.String.settings_preferences_testing_category_key));
		private string TestingEnvironmentEnablerKey => _testingEnvironmentEnablerKey ?? (_testingEnvironmentEnablerKey = Resources.GetString(Resource.String.settings_preferences_testing_testing_environment_enabler_key));

		public static SettingsFragment NewInstance()
		{
			return new SettingsFragment();
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			// The preference hierarchy is built here, not in OnCreatePreferences, and must exist
			// before InitPreferenceControls looks controls up by key.
			AddPreferencesFromResource(Resource.Xml.preferences);
			InitPreferenceControls();
		}

		/// <summary>
		/// Left empty because OnCreate already loads the preference XML.
		/// </summary>
		public override void OnCreatePreferences(Bundle savedInstanceState, string rootKey)
		{
		}

		public override void OnViewCreated(View view, Bundle savedInstanceState)
		{
			base.OnViewCreated(view, savedInstanceState);

			// The subscription and InitUIControls precede ViewModel.Init, so data prepared as a
			// result of Init reaches a fragment whose text views BindDataToView can already fill.
			EventHub.Subscribe<SettingsDataPrepared>(this);
			ViewModel.ViewCreated();

			SetupActionBar();

			InitUIControls();
			RegisterEvents();

			ViewModel.Init();
		}

		public override void OnResume()
		{
			base.OnResume();

			// ViewAppeared and ViewDisappeared pair with OnResume and OnPause, so the view model
			// sees the screen as visible only between them.
			ViewModel.ViewAppeared();
		}

		public override void OnPause()
		{
			base.OnPause();

			ViewModel.ViewDisappeared();
		}

		public override void OnDestroyView()
		{
			base.OnDestroyView();

			ViewModel.ViewDestroy();

			// Unsubscribing when the view goes keeps later SettingsDataPrepared events from
			// running BindDataToView against views that no longer exist.
			EventHub.Unsubscribe(this);
		}


		public void HandleEvent(SettingsDataPrepared message)
		{
			// The event may be delivered off the main thread, and BindDataToView touches views, so
			// the redraw is posted to the UI thread.
			Activity.RunOnUiThread(() => BindDataToView());
		}

		public bool OnPreferenceChange(Preference preference, Object newValue)
		{
			// Dispatch is by key; an unknown key falls through to return false with no effect.
			if (preference.Key == CurrencyKey) OnCurrencyChange(newValue);
			else if (preference.Key == NotificationsKey) OnNotificationsChange(newValue);
			else if (preference.Key == UnitsKey) OnUnitsChange(newValue);
			else if (preference.Key == ReviewsKey) OnRerviewsChange(newValue);
			else if (preference.Key == CalendarSyncKey) OnCalendarSyncChange(newValue);
			else if (preference.Key == FlightSearchKey) OnSearchResultOptionsChanged(newValue);
			else if (preference.Key == TestingEnvironmentEnablerKey)
			{
				// A value that is not a boolean turns the testing environment off; BindDataToView
				// then redraws the switch from TestingParameters.
				TestingParameters.TestingEnvironmentEnabler = GetBool(newValue) ?? false;
				BindDataToView();
			}

			// Returning false tells the AndroidX preference framework not to save or show the new
			// value itself, so a control changes only when BindDataToView writes it from the view
			// model or TestingParameters.
			return false;
		}

		public bool OnPreferenceClick(Preference preference)
		{
			// Only _pushControl registers this fragment as its click listener, so every click here
			// comes from that entry; returning true marks it handled.
			OpenSystemNotificationsSettings();
			return true;
		}

		private void InitUIControls()
		{
			// The header views live in the fragment's root view, so View must already exist, which
			// OnViewCreated guarantees.
			_txtCreditsTitle = View.FindViewById<TextView>(Resource.Id.settingsTxt_CreditsTxt_Title);
			_txtUserName = View.FindViewById<TextView>(Resource.Id.settingsTxt_UserName);
			_txtUserEmail = View.FindViewById<TextView>(Resource.Id.settingsTxt_UserEmail);
			_txtCreditsValue = View.FindViewById<TextView>(Resource.Id.settingsTxt_CreditsTxt_Value);
			_btnCreditsInfo = View.FindViewById<ImageButton>(Resource.Id.settingsBtn_CreditsInfo);
			_txtApplicationVersion = View.FindViewById<TextView>(Resource.Id.settingsTxt_ApplicationVersion);
			_txtSignOut = View.FindViewById<TextView>(Resource.Id.settingsTxt_SettingsHeader_SignOut);
		}

		private void BindDataToView()
		{
			_txtCreditsTitle.Text = AppStrings.Settings_CreditsTxt_Title;
			_txtSignOut.Text = ViewModel.SignOutButtonText;
			_txtUserName.Text = ViewModel.UserName;
			_txtUserEmail.Text = ViewModel.UserEmail;
			_txtCreditsValue.Text = ViewModel.Credits;
			_txtApplicationVersion.Text = AppStrings.Settings_ApplicationVersionTxt_Title + " " + ViewModel.GetApplicationVersion();

			// Currency control.
			AppendCurrenciesToPreferenceList(_currencyControl);

			// Units control.
			AppendUnitsToPreferenceList(_unitsControl);

			// FlightSearch control.
			AppendSearchResultsOptionsToPreferenceList(_flightSearchControl);

			// List entries are rebuilt on every bind before the current Value is set, because a
			// ListPreference shows a selection only when its Value matches one of its entry
			// values.
			FindPreference(CurrencyCategoryKey).Title = ViewModel.CurrencySettingsTitle.ToUpper();

			_currencyControl.Title = ViewModel.CurrencySettingsTitle;
			_currencyControl.Summary = ViewModel.CurrencySelectedText;
			// The ISO code has to be one of the currency keys set as entry values above, or no
			// item appears selected.
			_currencyControl.Value = ViewModel.CurrencySelectedISO;

			FindPreference(UnitsCategoryKey).Title = ViewModel.UnitsCategoryTitle;

			_unitsControl.Title = ViewModel.UnitsSettingsTitle;
			_unitsControl.Summary = ViewModel.UnitsSelectedText;
			// bool.ToString gives "True" or "False", the same text the Units keys become as entry
			// values, so the two match; OnUnitsChange parses that text back.
			_unitsControl.Value = ViewModel.IsMetricUnitsSelected.ToString();

			FindPreference(NotificationsCategoryKey).Title = ViewModel.NotificationCategoryTitle;

			_pushControl.Title = ViewModel.PushNotificationsSettingsTitle;
			_pushControl.Summary = ViewModel.IsPushNotificationsEnabledText;

			_notificationsControl.Title = ViewModel.NotificationsSettingsTitle;
			_notificationsControl.Checked = ViewModel.IsPushNotificationsEnabled;

			_reviewsControl.Title = ViewModel.ReviewsSettingsTitle;
			_reviewsControl.Checked = ViewModel.IsReviews;

			FindPreference(CalendarCategoryKey).Title = ViewModel.CalendarCategoryTitle;

			_calendarSyncControl.Title = ViewModel.CalendarSyncSettingsTitle;
			_calendarSyncControl.Checked = ViewModel.IsCalendarSync;

			FindPreference(FlightSearchCategoryKey).Title = ViewModel.FlightSearchHeader.ToUpper();

			_flightSearchControl.Title = ViewModel.SearchResultsTypeTitle;
			_flightSearchControl.Summary = ViewModel.CurrentSelectedResultsType;
			// Same True/False pairing as units, matched against the SearchResultsOptions keys.
			_flightSearchControl.Value = ViewModel.IsPackageResultsSelected.ToString();

			// The developer options category is hidden on every bind, so the testing switch is set
			// up but not shown.
			FindPreference(DevOptionKey).Visible = false;
			FindPreference(DevOptionKey).Title = "DeveloperOptions";

			_testingEnvironmentEnabler.Title = "Enable test environment";
			_testingEnvironmentEnabler.Checked = TestingParameters.TestingEnvironmentEnabler;
		}

		private void SetupActionBar()
		{
			var toolbar = View.FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.settings_toolbar);
			// Returns without a title or up button if the layout has no toolbar or the host is not
			// a SettingsActivity.
			if (toolbar == null)
				return;

			var activity = Activity as SettingsActivity;
			if (activity == null)
				return;

			toolbar.Title = ViewModel.ScreenTitle;

			activity.SetSupportActionBar(toolbar);
			activity.SupportActionBar.SetDisplayHomeAsUpEnabled(true);
			activity.SupportActionBar.SetDisplayShowHomeEnabled(true);
		}

		private void RegisterEvents()
		{
			// Handlers are attached once per created view, and OnViewCreated is the only caller.
			_txtSignOut.Click += BtnTxtSignOutOnClick;
			_btnCreditsInfo.Click += BtnCreditsInfoClick;
		}

		private void InitPreferenceControls()
		{
			_currencyControl = FindPreference(CurrencyKey) as ListPreference;
			_unitsControl = FindPreference(UnitsKey) as ListPreference;
			_pushControl = FindPreference(PushKey);
			_notificationsControl = FindPreference(NotificationsKey) as SwitchPreference;
			_reviewsControl = FindPreference(ReviewsKey) as SwitchPreference;
			_calendarSyncControl = FindPreference(CalendarSyncKey) as SwitchPreference;
			_testingEnvironmentEnabler = FindPreference(TestingEnvironmentEnablerKey) as SwitchPreference;
			_flightSearchControl = FindPreference(FlightSearchKey) as ListPreference;

			// Runs after all lookups because it sets a listener on every control field.
			RegisterPreferenceChangeListeners();

			// Notification channels exist from Android 8.0 (API 26), so there the push entry,
			// which opens the system channel settings, replaces the in-app notifications switch.
			var isOreoOrGreater = (int)Build.VERSION.SdkInt >= (int)BuildVersionCodes.O;
			_pushControl.Visible = isOreoOrGreater;
			_notificationsControl.Visible = !isOreoOrGreater;
		}

		private void RegisterPreferenceChangeListeners()
		{
			_currencyControl.OnPreferenceChangeListener = this;
			_unitsControl.OnPreferenceChangeListener = this;
			_pushControl.OnPreferenceClickListener = this;
			_notificationsControl.OnPreferenceChangeListener = this;
			_reviewsControl.OnPreferenceChangeListener = this;
			_calendarSyncControl.OnPreferenceChangeListener = this;
			_testingEnvironmentEnabler.OnPreferenceChangeListener = this;
			_flightSearchControl.OnPreferenceChangeListener = this;
		}


		private void AppendCurrenciesToPreferenceList(ListPreference preferenceList)
		{
			// With no currencies the list is disabled and keeps whatever entries it had; otherwise
			// names become entries and keys the stored values, paired by position.
			if (ViewModel.IsNoCurrenciesAvailable)
			{
				preferenceList.Enabled = false;
				return;
			}

			preferenceList.SetEntries(ViewModel.Currencies.Values.ToArray());
			preferenceList.SetEntryValues(ViewModel.Currencies.Keys.ToArray());
		}

		private void AppendUnitsToPreferenceList(ListPreference preferenceList)
		{
			preferenceList.SetEntries(ViewModel.Units.Values.ToArray());
			// Keys are turned into strings because ListPreference entry values are text; the
			// change handlers convert them back.
			preferenceList.SetEntryValues(ViewModel.Units.Keys.Select(v => v.ToString()).ToArray());
		}

		private void AppendSearchResultsOptionsToPreferenceList(ListPreference preferenceList)
		{
			preferenceList.SetEntries(ViewModel.SearchResultsOptions.Values.ToArray());
			preferenceList.SetEntryValues(ViewModel.SearchResultsOptions.Keys.Select(v => v.ToString()).ToArray());
		}


		private void BtnCreditsInfoClick(object sender, EventArgs e)
		{
			// Opens the credits FAQ link with ACTION_VIEW, so the system picks an app to show it.
			var uri = Android.Net.Uri.Parse(ViewModel.CreditsFaqUrl);
			var intent = new Intent(Intent.ActionView, uri);
			StartActivity(intent);
		}

		private async void BtnTxtSignOutOnClick(object sender, EventArgs eventArgs)
		{
			// The loader appears only when the host is a BaseActivity, and is hidden once SignOut
			// completes.
			var activityLoader = Activity as BaseActivity;
			activityLoader?.Loader.Show(AppStrings.Loader_Processing);

			await ViewModel.SignOut();

			activityLoader?.Loader.Hide();
		}

		private async void RequestUserCalendar()
		{
			var calendarsTask = CalendarManager.GetCalendarsAsync();
			var calendars = await calendarsTask;

			if (!calendars.Any())
			{
				ViewModel.SetIsCalendarSync(false);
				DialogUtils.ShowOkDialog(AppStrings.AppName, AppStrings.Error_CalendarSync_NoCalendarsExists, AppStrings.Message_Ok, null, Activity);
				return;
			}

			// Each calendar becomes a radio button whose view Id is its numeric calendar Id, so
			// the checked button id can be matched back to a calendar by string in the OK handler.
			var dialogView = LayoutInflater.Inflate(Resource.Layout.dialog_radio_options, null);
			var dialogRadioGroup = dialogView.FindViewById<RadioGroup>(Resource.Id.dialog_radio_options_radioGroup);
			
			var isPreSelected = false;
			for (var i = 0; i < calendars.Count; i++)
			{
				var rb = new RadioButton(Activity) { Text = calendars[i].Name, Id = int.Parse(calendars[i].Id) };
				// Read-only calendars are greyed, labelled and made unclickable; the first
				// writable one is preselected. Example: Ids "3" (read-only) and "7" (writable)
				// leave button 7 checked and OK enabled.
				if (!calendars[i].IsCanEditEvents)
				{
					rb.SetTextColor(Android.Graphics.Color.ParseColor(GlobalConstants.Color.GrayText));
					rb.Text += $" ({AppStrings.Calendar_CalendarsList_ReadonlyItem_Label})";
					rb.Clickable = false;
				}
				else if (!isPreSelected)
				{
					rb.Checked = true;
					isPreSelected = true;
				}

				dialogRadioGroup.AddView(rb);
			}

			// OK saves the checked calendar, turns sync on and syncs flight events; if no calendar
			// matches the checked id, any saved calendar is deleted and sync stays off.
			var btnOk = new DialogUtils.Button(AppStrings.Message_Ok, (sender, args) =>
			{
				var userCalendarId = dialogRadioGroup.CheckedRadioButtonId;
				var userCalendar = calendars.FirstOrDefault(m => m.Id == userCalendarId.ToString());
				if (userCalendar != null)
				{
					CalendarManager.SaveUserCalendar(userCalendar);
					ViewModel.SetIsCalendarSync(true);
                    CalendarSyncManager.SyncFlightEvents(string.Empty);
                    App.AnalyticsManager.PushEvent(GlobalConstants.AnalyticsEvents.CalendarEnabledFromSettings, null);
                }
				else
				{
					CalendarManager.DeleteUserCalendar();
					ViewModel.SetIsCalendarSync(false);
				}
			});

			var btnLater = new DialogUtils.Button(AppStrings.Dialog_EnableCalendarSync_BtnLater, (sender, args) =>
			{
				CalendarManager.DeleteUserCalendar();
				ViewModel.SetIsCalendarSync(false);
			});

			var dialog = DialogUtils.ShowCustomDialog(AppStrings.Dialog_RequestUserCalendar_Title, string.Empty, btnOk, btnLater, null, dialogView, Activity);

			// With no writable calendar nothing is preselected, so OK starts disabled; touching
			// outside does not dismiss the dialog.
			if (!isPreSelected) dialog.GetButton((int)DialogButtonType.Positive).Enabled = false;
			dialog.SetCanceledOnTouchOutside(false);
		}


		private void OnCurrencyChange(Object newValue)
		{
			// Values other than a Java string are ignored; the string is the chosen currency's ISO
			// key.
			if (!(newValue is String stringValue))
				return;

			ViewModel.SetCurrency(stringValue.ToString());
        }

        private void OnUnitsChange(Object newValue)
		{
			if (!(newValue is String stringValue))
				return;

			// Convert.ToBoolean accepts "True" or "False" in any case, matching the bool-derived
			// entry values; other text throws a FormatException.
			var value = System.Convert.ToBoolean(stringValue.ToString());
			ViewModel.SetIsMetricUnits(value);
		}

		private void OnNotificationsChange(Object newValue)
		{
            // GetBool returns null for anything but a boolean, and then the change is ignored.
            bool? value = GetBool(newValue);
			if (value == null)
			{
				return;
			}

			ViewModel.SetIsPushNotifications(value.Value);
		}

		private void OnRerviewsChange(Object newValue)
		{
            bool? value = GetBool(newValue);
			if (value == null)
			{
				return;
			}

			ViewModel.SetIsReviews(value.Value);
		}

		private void OnCalendarSyncChange(Object newValue)
		{
            bool? boolValue = GetBool(newValue);
			if (boolValue == null)
			{
				return;
			}

			bool enableCalendarSync = boolValue.Value;
			// Sync counts as permitted only when both read and write calendar permissions are
			// granted.
			bool isCalendarWriteEnabled = PermissionUtils.CheckPermission(Activity, Manifest.Permission.WriteCalendar);
			bool isCalendarReadEnabled = PermissionUtils.CheckPermission(Activity, Manifest.Permission.ReadCalendar);
			
			// Enabling without both permissions keeps sync off for now. Below Android 6.0 (API 23)
			// permissions are granted at install, so the picker opens at once; otherwise the
			// system permission request is made.
			if (enableCalendarSync && !(isCalendarWriteEnabled && isCalendarReadEnabled))
			{
				ViewModel.SetIsCalendarSync(false);

				if ((int)Build.VERSION.SdkInt < (int)BuildVersionCodes.M)
				{
					RequestUserCalendar();
					return;
				}

				// _permissionUtils is non-null here because the PermissionUtils reads above have
				// filled it.
				_permissionUtils.RequestPermissions(Activity, View, new[] { Manifest.Permission.WriteCalendar, Manifest.Permission.ReadCalendar },
					PermissionRequestType.WriteCalendar, AppStrings.Google_PermissionRationaleMessage, AppStrings.Google_PermissionRationaleActionTitle);
			}
			else if (enableCalendarSync && isCalendarWriteEnabled && isCalendarReadEnabled)
			{
				// Sync is held off until the user confirms a calendar in RequestUserCalendar,
				// which then turns it on.
				ViewModel.SetIsCalendarSync(false);
				RequestUserCalendar();
			}
			else if (!enableCalendarSync && isCalendarWriteEnabled && isCalendarReadEnabled)
			{
				// Disabling asks for confirmation only when a calendar is saved: Yes also deletes
				// synced events from the device calendar, No just turns sync off, and both log
				// CalendarDisabled. With no saved calendar, or without permissions, disabling
				// changes nothing here.
				if (CalendarManager.GetUserCalendar() != null)
				{
					DialogUtils.ShowYesNoDialog(AppStrings.AppName, AppStrings.Dialog_DisableCalendarSync_Message,
						AppStrings.Message_Yes, AppStrings.Message_No,
						(sender, args) =>
						{
							ViewModel.SetIsCalendarSync(false);
							CalendarSyncManager.RemoveAllEvents(isNeedToDeleteFromCalendar: true);
							App.AnalyticsManager.PushEvent(GlobalConstants.AnalyticsEvents.CalendarDisabled, null);
						},
						(sender, args) =>
						{
							ViewModel.SetIsCalendarSync(false);
							App.AnalyticsManager.PushEvent(GlobalConstants.AnalyticsEvents.CalendarDisabled, null);
						});
				}
			}

			// Reached on every path with a boolean value except the pre-Android 6.0 picker branch,
			// which returns early.
			CalendarSyncManager.MarkSyncDialogAsShowed();
		}

		private void OnSearchResultOptionsChanged(Object newValue)
		{
			if (!(newValue is String stringValue))
				return;

			var boolValue = System.Convert.ToBoolean(stringValue.ToString());
			ViewModel.SetIsPackageResults(boolValue);
		}

		private void OpenSystemNotificationsSettings()
		{
			// Channel settings screens exist only from Android 8.0, so older versions do nothing;
			// the extras point the system screen at this app's default channel.
			if ((int)Build.VERSION.SdkInt < (int)BuildVersionCodes.O)
				return;

			var intent = new Intent();
			intent.SetAction(Android.Provider.Settings.ActionAppNotificationSettings);
			intent.PutExtra(Android.Provider.Settings.ExtraAppPackage, Context.PackageName);
			intent.PutExtra(Android.Provider.Settings.ExtraChannelId, AppConstants.Notifications.DefaultNotificationChannelId);
			Activity.StartActivity(intent);
		}

		/// <summary>
		/// Preference values can arrive as a boxed Java Boolean or a C# bool; anything else,
		/// including null, gives null.
		/// </summary>
		private bool? GetBool(object newValue)
		{
			if (newValue is Boolean javaBool)
				return javaBool.BooleanValue();

			if (newValue is bool csharpBool)
				return csharpBool;

			return null;
		}
	}
}
