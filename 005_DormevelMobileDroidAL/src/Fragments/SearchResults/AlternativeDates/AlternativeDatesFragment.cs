/*
 * Shows the alternative-dates calendar as a vertical stack of WeekView rows, with a toolbar and a
 * Done button. When the view model raises AlternativeDatesDataProperty, RebindWeeksData resizes
 * Container to one WeekView per week and rebinds each row in order. It then refreshes the Done
 * button caption. IsLoading changes toggle the loading spinner. Both handlers are posted to the UI
 * thread. The Done click handler is attached in OnViewCreated and detached in OnDestroyView, so a
 * recreated view never holds two subscriptions.
 */
using Android.Content.Res;
using Android.OS;
using Android.Views;
using Android.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.AlternativeDates;
using Dormevel.Mobile.Droid.AL.Fragments.Common;
using Dormevel.Mobile.Droid.AL.Fragments.Utils.InsetAppliers;
using Dormevel.Mobile.Droid.AL.Utils.ViewOutletResolver;
using System.Linq;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.AlternativeDates
{
    public class AlternativeDatesFragment : BaseFragment<AlternativeDatesViewModel>
    {
        /// <summary>
        /// Passed unchanged to every WeekView that SetupWeeksAmount creates, together with
        /// _screenWidth.
        /// </summary>
        private int _minCalendarDayWidth = 52;

        /// <summary>
        /// Read once per fragment instance from the system display metrics. It is therefore the
        /// full screen width in pixels, not the measured width of Container.
        /// </summary>
        private int _screenWidth = Resources.System.DisplayMetrics.WidthPixels;

        [ViewOutlet(Resource.Id.toolbar)]
        private AndroidX.AppCompat.Widget.Toolbar Toolbar { get; set; }
        [ViewOutlet(Resource.Id.txtTitle)]

        private TextView TxtTitle { get; set; }
        [ViewOutlet(Resource.Id.containerLayout)]
        private LinearLayout Container { get; set; }

        [ViewOutlet(Resource.Id.btnDone)]
        private Button BtnDone { get; set; }


        public static AlternativeDatesFragment NewInstance()
        {
            return new AlternativeDatesFragment();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return inflater.Inflate(Resource.Layout.fragment_alternative_dates, container, false);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            InitView();
        }

        public override void OnDestroyView()
        {
            UnregisterEvents();
            base.OnDestroyView();
        }

        /// <summary>
        /// Handles the up arrow enabled in SetupAppBar. Fragments receive this callback only
        /// because InitView sets HasOptionsMenu.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                Activity.OnBackPressed();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// The toolbar and bottomLayout each take a margin offset in one of the two offset
        /// positions, with the other position left as None.
        /// </summary>
        protected override ViewOffsetInfo[] GetViewOffsetsInfo()
        {
            return new ViewOffsetInfo[] {
                new ViewOffsetInfo(Resource.Id.toolbar, InsetApplier.OffsetType.Margin, InsetApplier.OffsetType.None),
                new ViewOffsetInfo(Resource.Id.bottomLayout, InsetApplier.OffsetType.None, InsetApplier.OffsetType.Margin),
            };
        }

        /// <summary>
        /// Property changes are posted with RunOnUiThread, so view updates run on the UI thread
        /// whichever thread raised the notification.
        /// </summary>
        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            if (propertyName == nameof(ViewModel.AlternativeDatesDataProperty))
                Activity.RunOnUiThread(RebindWeeksData);

            if (propertyName == nameof(ViewModel.IsLoading))
                Activity.RunOnUiThread(RefreshLoaderState);
        }

        #region private

        private void InitView()
        {
            SetupAppBar();

            BindStaticData();

            HasOptionsMenu = true;

            RegisterEvents();
        }
        private void SetupAppBar()
        {
            // If the host is not an AppCompatActivity, the toolbar is never installed as the
            // action bar and no up arrow appears. The built-in title is hidden because TxtTitle
            // shows the header.
            if (Activity is AndroidX.AppCompat.App.AppCompatActivity activity)
            {
                activity.SetSupportActionBar(Toolbar);
                activity.SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                activity.SupportActionBar.SetDisplayShowHomeEnabled(true);
                activity.SupportActionBar.SetDisplayShowTitleEnabled(false);
            }
        }

        private void BindStaticData()
        {
            TxtTitle.Text = ViewModel.HeaderTitle;
            BtnDone.Text = ViewModel.DoneButtonTitle;
        }

        /// <summary>
        /// SetupWeeksAmount runs first so that Container has exactly Weeks.Count() children. Child
        /// i can then be bound to week i. SetupTripDuration runs last and overwrites the Done
        /// caption that BindStaticData set.
        /// </summary>
        private void RebindWeeksData()
        {
            SetupWeeksAmount(ViewModel.Weeks.Count());

            for (int i = 0; i < ViewModel.Weeks.Count(); i++)
            {
                var weekView = Container.GetChildAt(i) as WeekView;

                var weekViewModel = ViewModel.Weeks[i];

                weekView.Bind(weekViewModel);
            }

            SetupTripDuration();
        }

        /// <summary>
        /// Trims or grows Container to length children and reuses the rows already there. Example:
        /// 6 children and length 4 gives RemoveViews(4, 2), which drops indices 4 and 5. 2 children
        /// and length 4 appends two new WeekViews. Reused rows keep the OnDateSelected delegate
        /// they were created with.
        /// </summary>
        private void SetupWeeksAmount(int length)
        {
            if (Container.ChildCount > length)
                Container.RemoveViews(length, Container.ChildCount - length);
            else
                while (Container.ChildCount < length)
                    Container.AddView(
                        new WeekView(Context, _minCalendarDayWidth, _screenWidth)
                        {
                            OnDateSelected = ViewModel.OnDateSelected
                        });
        }

        private void RegisterEvents()
        {
            BtnDone.Click += OnDoneButton_Click;
        }

        private void UnregisterEvents()
        {
            BtnDone.Click -= OnDoneButton_Click;
        }

        private void OnDoneButton_Click(object sender, System.EventArgs e)
        {
            ViewModel.OnDoneButtonClick();
        }

        /// <summary>
        /// Shows the trip duration text on the Done button when the view model asks for it.
        /// Otherwise it restores the default title, so a later rebind can switch back.
        /// </summary>
        private void SetupTripDuration()
        {
            if (ViewModel.ShowTripDuration)
                BtnDone.Text = ViewModel.TripDurationText;
            else
                BtnDone.Text = ViewModel.DoneButtonTitle;
        }

        private void RefreshLoaderState()
        {
            SetLoadingSpinnerVisible(ViewModel.IsLoading, ViewModel.LoaderText);
        }

        #endregion
    }
}
