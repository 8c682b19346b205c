/*
 * Shows one order's flights as pages in a ViewPager with a TabLayout, with one page and one tab
 * per entry of the view model's SectorsBest. OnCreate reads the launching Intent's extras into the
 * view model through InitData and then builds the views. OnResume attaches the handlers, reloads
 * data, refreshes the pager adapter and binds. OnPause detaches the handlers. Update events from
 * the view model show or hide the progress bar and rebind on the UI thread, keeping the visible
 * page through the shared DefaultFlightIndex. The options menu depends on the owner type, and
 * _isUIInitialized keeps handlers from touching views before InitView has run.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.Content;
using AndroidX.Fragment.App;
using AndroidX.ViewPager.Widget;
using Dormevel.Mobile.Core;
using Dormevel.Mobile.Core.AL.Notifications;
using Dormevel.Mobile.Core.AL.Services;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order;
using Dormevel.Mobile.Core.AL.ViewModels.Screens;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Common.Contracts;
using Dormevel.Mobile.Core.Utils.Dialogs;
using Dormevel.Mobile.Droid.AL.Adapters;
using Dormevel.Mobile.Droid.AL.Contracts;
using Dormevel.Mobile.Droid.AL.Fragments;
using Dormevel.Mobile.Droid.AL.Navigation.Contracts;
using Dormevel.Mobile.Droid.AL.Utils;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;
using Dormevel.Mobile.Droid.AL.Utils.ViewOutletResolver;
using Google.Android.Material.Tabs;
using static Dormevel.Mobile.Droid.AL.Utils.Extentions.UIExtentions;
using AppStrings = Dormevel.Mobile.Core.Resources.AppStrings;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace Dormevel.Mobile.Droid.AL.Screens
{
    [Activity(
        Theme = "@style/DormevelTheme",
        ScreenOrientation = ScreenOrientation.Portrait,
        WindowSoftInputMode = SoftInput.AdjustResize
    )]
    public sealed class FlightDetailsActivity : BaseActivity, ISnackBarContainer, IMenuViewProvider
    {
        #region Properties

        private const string Caller = nameof(FlightDetailsActivity);
        private IRateThisAppService _rateThisAppService;
        public FlightDetailsScreenViewModel ViewModel;
        private ProgressBar _progressBar;
        private Toolbar _toolbar;
        private FlightPagerAdapter _pagerAdapter;
        private ViewPager _viewPager;
        private TabLayout _tabLayout;
        private bool _isUIInitialized;
        private bool _fromTripDetails;

        private View _snackContainer;

        /// <summary>
        /// Looks up main_content once, on first access, and caches it in _snackContainer.
        /// </summary>
        public View SnackBarContainer => _snackContainer ?? (_snackContainer = FindViewById(Resource.Id.main_content));
        [ViewOutlet(Resource.Id.button_main_menu)] public ImageButton MenuButton { get; set; }
        /// <summary>
        /// For IMenuViewProvider, the view to point at is the menu button.
        /// </summary>
        public View ViewToPoint => MenuButton;

        #endregion

        #region Android events

        #region Events

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_flight_details);

            // If InitData fails, the screen logs the error, shows a toast and finishes, and the
            // return skips InitView. On Android, calling Finish inside OnCreate leads straight to
            // OnDestroy without OnResume, so OnResume never runs against views that were not set
            // up.
            try
            {
                InitData(Intent);
            }
            catch (Exception exception)
            {
                Logger.Error($"{nameof(FlightDetailsActivity)}.{nameof(OnCreate)}()", exception.Message, exception);
                AlertUtils.ShowToast(this, AppStrings.Error_SomethingWentWrong_Message);
                Finish();
                return;
            }

            InitView();
        }

        protected override void OnResume()
        {
            base.OnResume();
            ViewModel.ViewAppeared();
            // Handlers are attached before ReloadData, so update events raised from then on reach
            // the progress and rebind handlers.
            RegisterEvents();
            ViewModel.ReloadData();
            RefreshViewPager();
            BindDataToView();
        }

        protected override void OnPause()
        {
            base.OnPause();
            UnRegisterEvents();
        }

        public override void CustomStartActivity(Type activityType, Intent intent)
        {
            // The cancellation screen is started for a result so that OnActivityResult can close
            // this screen once the trip is cancelled. Every other screen goes through the base
            // behaviour.
            if (activityType == typeof(TripCancellationActivity))
                StartActivityForResult(intent, 0);
            else
                base.CustomStartActivity(activityType, intent);
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Results that were not Ok, or that carry no Intent, are ignored.
            if (resultCode != Result.Ok || data == null)
                return;

            if (requestCode == AppConstants.RequestCodes.SelectedTabIndex)
            {
                // A tab-selection result re-reads that Intent's extras. The adapter exists by now,
                // so InitData also pushes the new content into it.
                InitData(data);
            }
            else if (data.GetBooleanExtra(AppConstants.ExtrasId.TripCanceled, false))
            {
                Finish();
            }
        }

        public override void Finish()
        {
            base.Finish();
            EnableAnimationToPrevScreen();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // The null-conditional calls cover the case where ViewModel was never assigned.
            ViewModel?.ViewDestroy();
            ViewModel?.Dispose();
        }

        #endregion

        #region Initializations

        /// <summary>
        /// Reads owner type, order id, notification type and the page to show from the extras, then
        /// initialises the view model from them. ViewModel must already exist here. From OnCreate
        /// this runs before InitView, so _pagerAdapter is still null, and the adapter update
        /// further down is skipped.
        /// </summary>
        private void InitData(Intent intent)
        {
            if (intent == null || !intent.Extras.ContainsKey(AppConstants.ExtrasId.OwnerType))
            {
                Logger.Error($"{nameof(FlightDetailsActivity)}.{nameof(InitData)}()", "activity started without extras");
                throw new Exception("Flight detail activity is missing required extras");
            }

            var ownerType = (OwnerTypeEnum) intent.Extras.GetInt(AppConstants.ExtrasId.OwnerType);
            var id = intent.GetStringExtra(AppConstants.ExtrasId.OrderId);
            var notificationType =
                (LocalNotificationTypeEnum) intent.Extras.GetInt(AppConstants.ExtrasId.NotificationType);

            _fromTripDetails = intent.GetBooleanExtra(AppConstants.ExtrasId.TripFlightScreenInBackstack, false);

            // Exactly one of three branches runs. A FlightPosition extra sets the page index
            // directly. A SectorId extra initialises by sector and finds that sector's index in
            // SectorsBest. Without either, the view model is initialised by leg number, which
            // defaults to -1, and DefaultFlightIndex is left as it is.
            if (intent.Extras.ContainsKey(AppConstants.ExtrasId.FlightPosition))
            {
                ViewModel.Init(ownerType, id, intent.GetIntExtra(AppConstants.ExtrasId.LegNumber, -1), notificationType);
                ViewModel.DefaultFlightIndex = intent.Extras.GetInt(AppConstants.ExtrasId.FlightPosition);
            }
            else if (intent.Extras.ContainsKey(AppConstants.ExtrasId.SectorId))
            {
                ViewModel.Init(ownerType, id, intent.GetStringExtra(AppConstants.ExtrasId.SectorId),
                    notificationType);
                // Array.FindIndex returns -1 when no sector has the requested id.
                ViewModel.DefaultFlightIndex = Array.FindIndex(
                    ViewModel.SectorsBest,
                    p => p.SectorId.Equals(intent.Extras.GetString(AppConstants.ExtrasId.SectorId),
                        StringComparison.InvariantCulture)
                );
            }
            else
            {
                ViewModel.Init(ownerType, id, intent.GetIntExtra(AppConstants.ExtrasId.LegNumber, -1),
                    notificationType);
            }

            // The page that opens first is marked as viewed here, because the pager's PageSelected
            // handler covers only later page changes.
            ViewModel.MarkAsViewed(ViewModel.DefaultFlightIndex);

            if (intent.Extras.GetBoolean(AppConstants.ExtrasId.IsAirlineReviewReminder, false))
            {
                ShowAirlineReviewReminder();
            }

            _pagerAdapter?.UpdateContent(ViewModel, _fromTripDetails);

            // Only a FlightLanded notification asks the rate service whether to prompt.
            if (notificationType == LocalNotificationTypeEnum.FlightLanded)
            {
                _rateThisAppService.RateAppIfNeeded(RateDialogTriggerType.LegLanded, 5);
            }
        }

        private void InitView()
        {
            RegisterElements();
            InitViewPager();
            // The menu button is shown only while the fragment back stack is empty. If
            // SupportFragmentManager is null, the comparison is false and the button is gone.
            MenuButton.Visibility = UIExtentions.GetVisibilityOrGone(SupportFragmentManager?.BackStackEntryCount == 0);
            // Set last, so handlers and BindDataToView stay inactive until every view field is
            // assigned.
            _isUIInitialized = true;
        }

        private void RegisterElements()
        {
            _progressBar = FindViewById<ProgressBar>(Resource.Id.progress_bar);
            _toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(_toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowHomeEnabled(true);
            _viewPager = FindViewById<ViewPager>(Resource.Id.viewpager);
            _tabLayout = FindViewById<TabLayout>(Resource.Id.tabs);
        }

        private void RegisterEvents()
        {
            ViewModel.SubscribeToUpdateEvents(ViewModel.OwnerType);
            ViewModel.UpdateEntityStarted += ViewModelOnUpdateOrderStarted;
            ViewModel.UpdateEntityFinished += ViewModelOnUpdateEntityFinished;
            ViewModel.UpdateWeatherFinished += ViewModelOnUpdateEntityFinished;
            _toolbar.NavigationClick += ToolbarNavigationClick;
            // The pager keeps DefaultFlightIndex equal to the page the user selects.
            _viewPager.PageSelected += ViewPagerOnPageSelected;
            OnUiUpdateEvent += UiHandler;
            MenuButton.Click += ShowMenu;
        }

        private void UnRegisterEvents()
        {
            ViewModel.UnsubscribeFromUpdateEvents();
            ViewModel.UpdateEntityStarted -= ViewModelOnUpdateOrderStarted;
            ViewModel.UpdateEntityFinished -= ViewModelOnUpdateEntityFinished;
            ViewModel.UpdateWeatherFinished -= ViewModelOnUpdateEntityFinished;
            _toolbar.NavigationClick -= ToolbarNavigationClick;
            OnUiUpdateEvent -= UiHandler;
            MenuButton.Click -= ShowMenu;
        }

        #endregion

        #region Update UI

        /// <summary>
        /// Guarded because update events can arrive before InitView or after the activity is
        /// destroyed.
        /// </summary>
        private void BindDataToView()
        {
            if (IsDestroyed || !_isUIInitialized)
                return;
            
            // After the notify, the adapter is assigned again. A TabLayout set up with the pager
            // repopulates its tabs from the page titles when the adapter changes, and the loop
            // below then restyles those fresh tabs.
            _pagerAdapter.NotifyDataSetChanged();
            _viewPager.Adapter = _pagerAdapter;
            
            // Moves to the remembered page without animation, and only when the pager is
            // elsewhere.
            if (_viewPager.CurrentItem != ViewModel.DefaultFlightIndex)
                _viewPager.SetCurrentItem(ViewModel.DefaultFlightIndex, false);
            
            SupportActionBar.Title = ViewModel.ScreenTitle;

            var legs = ViewModel.SectorsBest;
            // Each tab gets the custom layout, with the tab's own text copied into it, and
            // cancelled legs are greyed. If there are fewer tabs than legs, the loop logs and
            // stops. For example, with 3 legs and 2 tabs, tabs 0 and 1 are styled and a warning is
            // logged at index 2.
            for (int i = 0; i < legs.Length; i++)
            {
                if (_tabLayout.TabCount <= i)
                {
                    Logger.Warning($"{nameof(FlightDetailsActivity)}.{nameof(BindDataToView)}()", $" Wrong tab index {i}, {ViewModel.Id}, leg number: {ViewModel.LegNumber}");
                    break;
                }
                var tab = _tabLayout.GetTabAt(i);
                tab.SetCustomView(Resource.Layout.tab_custom_view);
                var tabTextView = tab.CustomView.FindViewById<TextView>(Resource.Id.textView);
                tabTextView.TextFormatted = _tabLayout.GetTabAt(i).TextFormatted;

                if (legs[i].IsCancelled)
                {
                    tabTextView.SetTextColor(Color.ParseColor(GlobalConstants.Color.GrayLine));
                }
            }

            // With a single leg the tab strip is hidden. With more than one, it is shown and
            // styled by tab count.
            if (legs.Length == 1)
            {
                _tabLayout.Visibility = ViewStates.Gone;
            }
            else
            {
                _tabLayout.Visibility = ViewStates.Visible;
                SetupTabStyle();
            }
        }
        
        private void InitViewPager()
        {
            // The adapter is created here but attached to the pager only in BindDataToView.
            // SetupWithViewPager links tabs and pager beforehand, so they follow whatever adapter
            // is set later.
            _pagerAdapter = new FlightPagerAdapter(SupportFragmentManager);
            _tabLayout.SetupWithViewPager(_viewPager);
        }

        private void RefreshViewPager()
        {
            _pagerAdapter.UpdateContent(ViewModel, _fromTripDetails);
            // The off-screen limit equals the sector count, so every sector's page stays alive.
            // For example, with 3 sectors the limit is 3, and from any page the other pages are
            // within reach.
            _viewPager.OffscreenPageLimit = ViewModel.SectorsBest.Length;
        }

        private void SetupTabStyle()
        {
            // Up to 3 tabs fill the width in fixed mode. With 4 or more tabs the strip scrolls.
            if (_tabLayout.TabCount <= 3)
            {
                _tabLayout.TabGravity = TabLayout.GravityFill;
                _tabLayout.TabMode = TabLayout.ModeFixed;
            }
            else
            {
                _tabLayout.TabMode = TabLayout.ModeScrollable;
            }
        }

        #endregion

        #endregion

        #region ViewModel handlers

        private void ViewModelOnUpdateOrderStarted(object sender, EventArgs eventArgs)
        {
            if (!_isUIInitialized)
                return;
            
            // The change is posted to the UI thread, so the handler works whichever thread raises
            // the event.
            RunOnUiThread(() => { _progressBar.Visibility = ViewStates.Visible; });
        }

        #endregion
        
        #region UI handlers

        private void ToolbarNavigationClick(object sender, Toolbar.NavigationClickEventArgs e)
        {
            OnBackPressed();
        }

        /// <summary>
        /// Handles both entity updates and weather updates. The current page is stored as
        /// DefaultFlightIndex before rebinding, so the rebind's SetCurrentItem keeps the user on
        /// that page.
        /// </summary>
        private void ViewModelOnUpdateEntityFinished(object sender, EventArgs eventArgs)
        {
            if (!_isUIInitialized)
                return;
            
            RunOnUiThread(() =>
            {
                _progressBar.Visibility = ViewStates.Invisible;
                ViewModel.DefaultFlightIndex = _viewPager.CurrentItem;
                BindDataToView();
            });
        }

        private void ViewPagerOnPageSelected(object sender, ViewPager.PageSelectedEventArgs pageSelectedEventArgs)
        {
            int index = pageSelectedEventArgs.Position;
            ViewModel.MarkAsViewed(index);
            ViewModel.DefaultFlightIndex = index;
        }

        private void ShowMenu(object sender, EventArgs eventArgs)
        {
            List<DialogOption> menuOptions;

            // Owner types other than Personal and Foreign get an empty menu.
            switch (ViewModel.OwnerType)
            {
                case OwnerTypeEnum.Personal:
                    menuOptions = GetPersonalMenuOptions();
                    break;
                case OwnerTypeEnum.Foreign:
                    menuOptions = GetForeignMenuOptions();
                    break;
                default:
                    menuOptions = new List<DialogOption>();
                    break;
            }

            DialogUtils.ShowOptionsMenu(this, this, menuOptions);
        }

        private void StartShareActivity(int? legNumber)
        {
            var intent = new Intent(this, typeof(ShareActivity));
            // The order id comes from the Intent that launched this screen, not from any later
            // result data. A null legNumber leaves the leg extra out.
            intent.PutExtra(AppConstants.ExtrasId.OrderId, Intent.GetStringExtra(AppConstants.ExtrasId.OrderId));
            if (legNumber != null)
            {
                intent.PutExtra(AppConstants.ExtrasId.LegNumber, legNumber.Value);
            }

            StartActivity(intent);
        }

        public void ShowAirlineReviewReminder()
        {
            DialogUtils.ShowOkDialog(AppStrings.AppName, ViewModel.GetArReminderText(), AppStrings.AirlineReivewReminder_GotItBtn_Title, null, this, true);
        }
        
        /// <summary>
        /// Re-initialises the view model from its own owner type, id and leg, with the notification
        /// type reset to Undefined. It then rebinds, keeping the page that is currently visible.
        /// </summary>
        private void UiHandler()
        {
            try
            {
                ViewModel.Init(ViewModel.OwnerType, ViewModel.Id, ViewModel.LegNumber, LocalNotificationTypeEnum.Undefined);
            }
            catch (Exception exception)
            {
                Logger.Error($"{nameof(FlightDetailsActivity)}.{nameof(UiHandler)}()", exception.Message, exception);
                AlertUtils.ShowToast(this, AppStrings.Error_SomethingWentWrong_Message);
                Finish();
            }
            
            ViewModel.DefaultFlightIndex = _viewPager.CurrentItem;
            BindDataToView();
        }
        
        #endregion

        #region Helpers

        private View GetSnackBarContainer()
        {
            var fragment = _pagerAdapter.GetItem(_viewPager.CurrentItem);
            return fragment?.View;
        }

        private List<DialogOption> GetForeignMenuOptions()
        {
            var menuOptions = new List<DialogOption>();

            // Without a flight fragment on the current page the menu is empty. InstantiateItem gives
            // the page's fragment on screen (GetItem would make a new one, not attached).
            if (!(_pagerAdapter.InstantiateItem(_viewPager, _viewPager.CurrentItem) is FlightFragment flightFragment)) return menuOptions;

            // Takes the fragment's own sector view model if it has one. Otherwise it looks the
            // sector up by the FlightPosition argument the fragment was created with, and a null
            // result gives an empty menu.
            var sectorViewModel = flightFragment.ViewModel
                                  ?? ViewModel.GetSectorByIndex(
                                      flightFragment.Arguments.GetInt(AppConstants.ExtrasId.FlightPosition));

            if (sectorViewModel == null) return menuOptions;

            // Foreign trips get two options: a mute toggle titled by the sector's current mute
            // state, and removal, which is handled by the fragment.
            menuOptions.Add(new DialogOption
            {
                Kind = DialogOptionKind.Negative,
                Title = sectorViewModel.MutingNotificationMenuItemTitle,
                OptionAction = sectorViewModel.SharedTripToggleMuteNotification
            });

            menuOptions.Add(new DialogOption
            {
                Kind = DialogOptionKind.Negative,
                Title = ViewModel.RemoveSharedPopupTitle,
                OptionAction = flightFragment.OnRemoveClick
            });
            return menuOptions;
        }

        private List<DialogOption> GetPersonalMenuOptions()
        {
            var menuOptions = new List<DialogOption>();

            // Share options are added only when sharing is enabled, and trip assistance is always
            // added. With sharing off, the menu has one option.
            if (ViewModel.IsSharingEnabled)
            {
                menuOptions.Add(new DialogOption
                {
                    Title = ViewModel.ShareTripOptionTitle,
                    Kind = DialogOptionKind.Negative,
                    OptionAction = () => StartShareActivity(ViewModel.LegNumber)
                });
                menuOptions.Add(new DialogOption
                {
                    Title = ViewModel.ShareFlightOptionTitle,
                    Kind = DialogOptionKind.Negative,
                    OptionAction = () => StartShareActivity(null)
                });
            }

            menuOptions.Add(new DialogOption
            {
                Title = ViewModel.TripAssistanceOptionTitle,
                Kind = DialogOptionKind.Negative,
                OptionAction = ViewModel.GetTripAssistance
            });

            return menuOptions;
        }

        protected override void ResolveDependencies()
        {
            base.ResolveDependencies();
            _rateThisAppService = App.IoCContainer.Resolve<IRateThisAppService>();
            var resolver = App.IoCContainer;

            // The screen's view model is built from services resolved out of the IoC container.
            // InitData and every handler depend on this field.
            ViewModel = new FlightDetailsScreenViewModel(resolver.Resolve<IOrderManager>(),
                resolver.Resolve<ISharedTripManager>(), resolver.Resolve<IWeatherManager>(),
                resolver.Resolve<IUpdateManager>(), resolver.Resolve<IMethodResultFactory>(),
                resolver.Resolve<IParametersFactory>(), resolver.Resolve<IAirlineReviewFeedbackManager>(),
                resolver.Resolve<Core.Utils.Logger.Contracts.ILogger>(),
                resolver.Resolve<Core.BL.ScheduleChangeRebooking.IScheduleChangeRebookingWizard>(),
                resolver.Resolve<Core.BL.Data.Managers.Contracts.IContentManager>());
        }

        #endregion
    }
}
