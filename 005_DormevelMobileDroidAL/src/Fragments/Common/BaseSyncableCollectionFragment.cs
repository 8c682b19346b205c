/*
 * Keeps a recycler list in step with data events and restores its scroll position across pauses
 * and recreation. It subscribes to the event hub for TEventMessage while resumed. Each event runs
 * on the UI thread: it reloads the list, updates the empty-state child fragment, scrolls back to
 * the saved offset once per resume, and on the first load of each view slides the list up from
 * below the screen. Pull-to-refresh syncs from the API, shows any error as a toast and always
 * stops the spinner.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.Common;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Droid.AL.Fragments.EmptyState;
using Dormevel.Mobile.Droid.AL.Utils;

namespace Dormevel.Mobile.Droid.AL.Fragments.Common
{
    public abstract class BaseSyncableCollectionFragment<TViewModel, TNavParam, TItem, TEventMessage> : BaseFragment<TViewModel>, ISubscriber<TEventMessage>
        where TViewModel : BaseSyncableCollection<TNavParam, TItem, TEventMessage>
        where TNavParam : class
        where TItem : class
        where TEventMessage : EventMessage
    {
        #region Properties

        /// <summary>
        /// Bundle key for the saved vertical scroll offset; nameof makes its value the text
        /// ScrollOffsetYKey.
        /// </summary>
        private const string ScrollOffsetYKey = nameof(ScrollOffsetYKey);

        private int _scrollOffsetY;

        /// <summary>
        /// Set once the list has been scrolled back to _scrollOffsetY after a resume; cleared in
        /// OnPause so the next event after resuming scrolls again.
        /// </summary>
        private bool _scrolled;

        protected abstract SwipeRefreshLayout SwipeContainer { get; }

        protected abstract RecyclerView Recycler { get; }

        /// <summary>
        /// Reset in InitView so each newly created view plays the slide-in animation once, on its
        /// first data event.
        /// </summary>
        private bool _isFirstTimeAppearAnimated;
        private EmptyStateFragmentManager _emptyStateFragmentManager;

        protected EmptyStateFragmentManager EmptyStateFragmentManager
        {
            get { return _emptyStateFragmentManager ?? (_emptyStateFragmentManager = new EmptyStateFragmentManager(ChildFragmentManager)); }
        }


        protected abstract RecyclerView.LayoutManager LayoutManager { get; }

        protected abstract RecyclerView.Adapter Adapter { get; }

        #endregion

        #region Events
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            InitView();

            if (savedInstanceState != null && savedInstanceState.ContainsKey(ScrollOffsetYKey))
            {
                // After recreation the offset comes from the saved state; without a saved value,
                // the field keeps whatever it holds, starting at 0.
                _scrollOffsetY = savedInstanceState.GetInt(ScrollOffsetYKey);
            }

            RegisterEvents();
        }

        public override void OnResume()
        {
            EventHub.Subscribe<TEventMessage>(this);
            base.OnResume();
        }

        public override void OnPause()
        {
            base.OnPause();
            EventHub.Unsubscribe<TEventMessage>(this);
            _scrolled = false;
            // Records the current scroll position in pixels so the first event after the next
            // resume can restore it.
            _scrollOffsetY = Recycler.ComputeVerticalScrollOffset();
        }

        public override void OnDestroyView()
        {
            UnregisterEvents();

            base.OnDestroyView();
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            outState.PutInt(ScrollOffsetYKey, _scrollOffsetY);
        }

        #endregion

        #region EventHub implementation

        public void HandleEvent(TEventMessage message)
        {
            Activity?.RunOnUiThread(() =>
            {
                SetListAnimationInitalOffset();
                ReloadRecyclerView();
                SetFragmentContent();
                if (!_scrolled)
                {
                    // Scrolls by the difference between the saved and the current offset: a saved
                    // 600 with a current 0 scrolls 600 px down, while a saved 0 with a current 600
                    // gives -600, back to the top.
                    Recycler.SmoothScrollBy(0, _scrollOffsetY - Recycler.ComputeVerticalScrollOffset());
                    _scrolled = true;
                }
                StartListAnimation();
            });
        }

        #endregion

        #region Methods

        protected virtual void InitView()
        {
            _isFirstTimeAppearAnimated = false;

            Recycler.SetLayoutManager(LayoutManager);
            Recycler.SetAdapter(Adapter);
        }

        protected virtual void RegisterEvents()
        {
            SwipeContainer.Refresh += SwipeContainerRefresh;
        }

        protected virtual void UnregisterEvents()
        {
            SwipeContainer.Refresh -= SwipeContainerRefresh;
        }

        private async System.Threading.Tasks.Task RefreshAction()
        {
            try
            {
                await ViewModel.SyncDataFromApi();
            }
            catch (Exception e)
            {
                Logger.Error(GetType().Name, e.Message, e);
                // The error message is also shown to the user as a long toast centred on screen.
                AlertUtils.ShowToast(Activity, e.Message, GravityFlags.Center, ToastLength.Long);
            }
            finally
            {
                SwipeContainer.Refreshing = false;
            }
        }

        protected abstract void ReloadRecyclerView();

        private void SetFragmentContent()
        {
            if (!IsAdded) return;

            EmptyStateFragmentManager.RefreshContent(ViewModel.EmptyStateViewModel);
        }


        #endregion

        #region Recyclerview animadion

        private void SetListAnimationInitalOffset()
        {
            if (!IsAdded) return;
            if (_isFirstTimeAppearAnimated) return;

            //init offset
            Recycler.TranslationY = Resources.DisplayMetrics.HeightPixels * 1.5f;
        }

        private void StartListAnimation()
        {
            if (!IsAdded) return;
            if (_isFirstTimeAppearAnimated) return;

            // Animates the list's Y position to 0 over 400 ms, bringing it in from the offset set
            // before the reload.
            var animator = Recycler.Animate().Y(0);
            animator.SetDuration(400);
            animator.Start();
            _isFirstTimeAppearAnimated = true;
        }

        #endregion

        #region Event handling
        private async void SwipeContainerRefresh(object sender, EventArgs e)
        {
            await RefreshAction();
        }
        #endregion
    }
}
