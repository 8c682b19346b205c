/*
 * Keeps a paged recycler list in step with data events. While the page is visible it is subscribed
 * to the event hub for TEventMessage, and each event reloads the list and the empty-state child
 * fragment on the UI thread. Pull-to-refresh asks the view model to sync from the API and stops
 * the spinner whether or not that succeeds. Subclasses provide the views, layout manager, adapter
 * and reload step.
 */
using System;
using Android.OS;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.Common;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Droid.AL.Fragments.EmptyState;

namespace Dormevel.Mobile.Droid.AL.Fragments.Common
{
    public abstract class BasePageSyncableCollectionFragment<TViewModel, TNavParam, TItem, TEventMessage> : BasePageFragment<TViewModel>, ISubscriber<TEventMessage>
        where TViewModel : BaseSyncableCollection<TNavParam, TItem, TEventMessage>
        where TNavParam : class
        where TItem : class
        where TEventMessage : EventMessage
    {

        #region Properties

        /// <summary>
        /// Tracks event hub registration, because both the fragment lifecycle (OnResume/OnPause)
        /// and the page lifecycle (OnResumePage/OnPausePage) subscribe and unsubscribe; the flag
        /// turns a second subscribe or unsubscribe into a no-op.
        /// </summary>
        private bool _subscribed;
        
        protected abstract SwipeRefreshLayout SwipeContainer { get; }

        protected abstract RecyclerView Recycler { get; }

        private EmptyStateFragmentManager _emptyStateFragmentManager;
        /// <summary>
        /// Created on first use, so the child fragment manager is only read when the empty state is
        /// first refreshed.
        /// </summary>
        private EmptyStateFragmentManager EmptyStateFragmentManager =>
            _emptyStateFragmentManager ?? (_emptyStateFragmentManager = new EmptyStateFragmentManager(ChildFragmentManager));
        
        protected abstract RecyclerView.LayoutManager LayoutManager { get; }

        protected abstract RecyclerView.Adapter Adapter { get; }

        #endregion

        #region Events
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // On a fake back navigation the view is neither set up nor given its refresh handler.
            if (IsFakeBackNavigation) return;
            InitView();
            RegisterEvents();
        }

        public override void OnResume()
        {
            SubscribeDataEvent();
            base.OnResume();
        }

        public override void OnResumePage()
        {
            SubscribeDataEvent();
            base.OnResumePage();
        }

        public override void OnPausePage()
        {
            base.OnPausePage();
            UnsubscribeDataEvent();
        }

        public override void OnPause()
        {
            base.OnPause();

            UnsubscribeDataEvent();
        }

        public override void OnDestroyView()
        {
            UnregisterEvents();

            base.OnDestroyView();
        }

        #endregion

        #region EventHub implementation

        public void HandleEvent(TEventMessage message)
        {
            // The message content is ignored; any event of this type triggers a full reload.
            RefreshContent();
        }

        #endregion

        #region Methods

        protected void RefreshContent()
        {
            // The event may arrive off the UI thread, so view updates are posted to it; if the
            // fragment has no activity, the refresh is skipped.
            Activity?.RunOnUiThread(() =>
            {
                ReloadRecyclerView();
                SetFragmentContent();
            });
        }

        protected virtual void InitView()
        {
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
            }
            finally
            {
                // Runs in finally so the refresh spinner stops even when the sync throws; the
                // error is only logged.
                SwipeContainer.Refreshing = false;
            }
        }

        private void SubscribeDataEvent()
        {
            if (!_subscribed)
            {
                EventHub.Subscribe<TEventMessage>(this);
                _subscribed = true;
            }
        }

        private void UnsubscribeDataEvent()
        {
            if (_subscribed)
            {
                EventHub.Unsubscribe<TEventMessage>(this);
                _subscribed = false;
            }
        }

        protected abstract void ReloadRecyclerView();

        private void SetFragmentContent()
        {
            // Skips the empty-state update when the fragment is not added to an activity, since
            // that update goes through ChildFragmentManager.
            if (!IsAdded)
                return;

            EmptyStateFragmentManager.RefreshContent(ViewModel.EmptyStateViewModel);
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
