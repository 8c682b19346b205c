/*
 * Lists order notes in a swipe-to-refresh recycler on top of the shared syncable collection base,
 * which gets the swipe container, recycler, layout manager and adapter through the overridden
 * properties. OnCreate builds an empty-state view with sample notes and hands it to
 * EmptyStateFragmentManager. InitView then creates the divider, adapter and layout manager before
 * calling base.InitView, so those properties already return objects when the base setup runs. Each
 * reload pushes ViewModel.Items into the adapter and matches the refresh spinner to Updating, and
 * the back and add buttons forward to view model navigation.
 */
using System.Linq;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.EventMessages;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.OrderNotes;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Droid.AL.Fragments.Common;
using Dormevel.Mobile.Droid.AL.Utils;
using Dormevel.Mobile.Droid.AL.Utils.ViewOutletResolver;

namespace Dormevel.Mobile.Droid.AL.Fragments.OrderNotes
{
    public class OrderNoteListFragment
        : BaseSyncableCollectionFragment<OrderNoteListViewModel, OrderNotesNavigationParameters,
            OrderNoteViewModel, OrderNotesDataPrepared>
    {
        [ViewOutlet(Resource.Id.swipe_refresh_layout)]
        public SwipeRefreshLayout SwipeRefreshLayout { get; set; }

        [ViewOutlet(Resource.Id.txtTitle)]
        public TextView Title { get; set; }

        [ViewOutlet(Resource.Id.txtSubtitle)]
        public TextView SubTitle { get; set; }

        [ViewOutlet(Resource.Id.OrderNotes_recyclerView)]
        public RecyclerView OrderNotesRecyclerView { get; set; }

        [ViewOutlet(Resource.Id.OrderNotes_btnBackIcon)]
        public ImageView BackIcon { get; set; }

        [ViewOutlet(Resource.Id.OrderNotes_btnAddOrderNote)]
        public Button BtnAddOrderNote { get; set; }

        /// <summary>
        /// Created in InitRecycler and null before InitView has run, as is the layout manager
        /// below.
        /// </summary>
        private OrderNotesAdapter _adapter;

        private LinearLayoutManager _layoutManager;

        protected override SwipeRefreshLayout SwipeContainer => SwipeRefreshLayout;

        protected override RecyclerView Recycler => OrderNotesRecyclerView;

        protected override RecyclerView.LayoutManager LayoutManager => _layoutManager;

        protected override RecyclerView.Adapter Adapter => _adapter;

        public static OrderNoteListFragment NewInstance()
        {
            return new OrderNoteListFragment();
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Built in OnCreate, before any view of this fragment exists, because the empty-state
            // view is inflated separately and handed to the empty-state manager.
            AddSamplesView();
        }
        
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return inflater.Inflate(Resource.Layout.FragmentOrderNoteList, container, false);
        }

        protected override void InitView()
        {
            // The recycler and the static texts are set up before the base InitView, so the
            // adapter and layout manager exist when the base code uses the overridden properties.
            InitRecycler();
            BindStaticText();
            base.InitView();
        }

        protected override void ReloadRecyclerView()
        {
            _adapter.SetData(ViewModel.Items);
            // Matches the spinner to Updating on every reload, so a finished refresh also stops
            // the swipe indicator.
            SwipeContainer.Refreshing = ViewModel.Updating;
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            // Only Updating is handled here, on the UI thread, and only the spinner is touched.
            if (propertyName == nameof(OrderNoteListViewModel.Updating))
                Activity?.RunOnUiThread(() => SwipeContainer.Refreshing = ViewModel.Updating);
        }

        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            
            BackIcon.Click += BackIcon_Click;
            BtnAddOrderNote.Click += BtnAddOrderNote_Click;
        }

        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();
            
            BackIcon.Click -= BackIcon_Click;
            BtnAddOrderNote.Click -= BtnAddOrderNote_Click;
        }

        private void InitRecycler()
        {
            var divider = new DividerItemDecoration(Context, DividerItemDecoration.Vertical);
            // The divider drawable is tinted with the frame_line color before it is attached as a
            // vertical decoration.
            var drawable = Context.GetDrawable(Resource.Drawable.divider);

            DrawableUtils.SetColorFilterCompatIn(drawable,
                ColorUtils.GetColorFromResources(Context, Resource.Color.frame_line));

            divider.Drawable = drawable;
            OrderNotesRecyclerView.AddItemDecoration(divider);

            // A note click is sent to ViewModel.OnOrderNoteClick. The first data set is loaded
            // right away, so the list is filled before the first reload.
            _adapter = new OrderNotesAdapter(ViewModel.OnOrderNoteClick, Logger);
            _layoutManager = new LinearLayoutManager(Activity);

            _adapter.SetData(ViewModel.Items);
            _adapter.NotifyDataSetChanged();
        }

        private void BindStaticText()
        {
            Title.Text = ViewModel.ScreenTitle;
            SubTitle.Text = ViewModel.ScreenSubtitle;
            BtnAddOrderNote.Text = ViewModel.AddOrderNoteButtonTitle;
        }

        private void BackIcon_Click(object sender, System.EventArgs e) => ViewModel.NavigateBack();

        private void BtnAddOrderNote_Click(object sender, System.EventArgs e) => ViewModel.OnAddOrderNote();

        #region Empty state
        
        private void AddSamplesView()
        {
            // Inflated with no parent, because it is added to the screen later through
            // EmptyStateFragmentManager.
            var emptyView = LayoutInflater.Inflate(Resource.Layout.EmptyIndicator_OrderNotes, null);
            var sampleTitle = emptyView.FindViewById<TextView>(Resource.Id.EmptyIndicatorOrderNotes_txtTitle);
            sampleTitle.Text = ViewModel.SampleNotesTitle;

            var samplesLayoutManager = new LinearLayoutManager(Activity);
            // The sample adapter gets no click callback. ToList takes a snapshot of the samples at
            // creation time.
            var samplesAdapter = new OrderNotesAdapter(null, Logger);
            samplesAdapter.SetData(ViewModel.SampleNotes.ToList());

            var rv = emptyView.FindViewById<RecyclerView>(Resource.Id.EmptyIndicatorOrderNotes_recyclerView);
            rv.SetLayoutManager(samplesLayoutManager);
            rv.SetAdapter(samplesAdapter);
            samplesAdapter.NotifyDataSetChanged();
            
            // Hands the finished empty-state view, with its own recycler and sample notes, to the
            // empty-state manager as its top view.
            EmptyStateFragmentManager.AddTopView(emptyView);
        }
        
        #endregion
    }
}
