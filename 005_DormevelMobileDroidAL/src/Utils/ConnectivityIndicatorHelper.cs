/*
 * Shows or hides a connectivity indicator widget on whichever activity is current, and keeps the
 * last view model so the state follows the user across screens. Show, Hide and each
 * CurrentActivityChanged event all go through UpdateWidget, which queues one refresh on the main
 * looper. That refresh finds the current activity's widget, applies the stored view model and, for
 * auto-hiding models, schedules Hide.
 */
using Android.App;
using Android.OS;
using Dormevel.Mobile.Core.AL.ViewModels.Controls;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Droid.AL.CustomUI;
using Dormevel.Mobile.Droid.AL.Navigation.Events;
using Dormevel.Mobile.Droid.AL.Utils.Contracts;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;

namespace Dormevel.Mobile.Droid.AL.Utils
{
    /// <summary>
    /// Helper for working with <see cref="CustomUI.ConnectivityIndicator"/> widget.
    /// </summary>
    public class ConnectivityIndicatorHelper : Core.AL.ViewModels.Controls.IConnectivityIndicator,
        ISubscriber<CurrentActivityChanged>
    {
        private ConnectivityIndicatorViewModel _viewModel;
        private readonly IEventAggregator _eventAggregator;
        private readonly Handler _mainHandler;

        public ConnectivityIndicatorHelper(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            // Subscribing here means that switching activity replays the stored state onto the new
            // activity's widget.
            _eventAggregator.Subscribe<CurrentActivityChanged>(this);
            _mainHandler = new Handler(Looper.MainLooper);
        }

        /// <inheritdoc cref="Core.AL.ViewModels.Controls.IConnectivityIndicator.Show"/>
        public void Show(ConnectivityIndicatorViewModel viewModel)
        {
            _viewModel = viewModel;
            UpdateWidget();
        }

        /// <inheritdoc cref="Core.AL.ViewModels.Controls.IConnectivityIndicator.Hide"/>
        public void Hide()
        {
            _viewModel = null;
            UpdateWidget();
        }

        /// <summary>
        /// Handle an event.
        /// </summary>
        /// <param name="message">The event info.</param>
        public void HandleEvent(CurrentActivityChanged message)
        {
            UpdateWidget();
        }

        /// <summary>
        /// Update widget status (visibility, data).
        /// </summary>
        private void UpdateWidget()
        {
            // Dropping every pending callback merges rapid calls into one refresh. It also cancels
            // an earlier auto-hide, so a new Show restarts the timer rather than being hidden
            // early by the old one.
            _mainHandler.RemoveCallbacksAndMessages(null);
            _mainHandler.Post(UpdateWidgetAction);
        }

        /// <summary>
        /// Action make updating.
        /// </summary>
        private void UpdateWidgetAction()
        {
            Activity activity = (Android.App.Application.Context as App).CurrentActivity;
            // Activities that do not implement the container are left untouched, and no auto-hide
            // is scheduled for them.
            if (activity is IConnectivityIndicatorContainer container)
            {
                ConnectivityIndicator widget = container.ConnectivityIndicator;
                // The local copy keeps the null check and the data that is applied consistent
                // within this refresh.
                ConnectivityIndicatorViewModel viewModel = _viewModel;
                bool dataNotEmpty = viewModel != null;
                bool indicatorExists = widget != null;

                if (dataNotEmpty && indicatorExists) widget.SetData(viewModel);
                if (indicatorExists) widget.Visibility = dataNotEmpty.GetVisibilityOrGone();
                if (dataNotEmpty && viewModel.Autohide)
                {
                    // The timeout is cast to long before the multiplication, so 5 seconds becomes
                    // 5000 ms. When the delay fires, Hide clears the model and queues another
                    // refresh.
                    _mainHandler.PostDelayed(Hide, (long)viewModel.AutohideTimeoutSec * 1000);
                }
            }
        }
    }
}
