/*
 * Shows and hides a loading spinner and a progress bar in the current activity, always running UI
 * work on its UI thread. It remembers which container started the spinner and which progress bar
 * it made visible. Hide and HideProgressBar then act on those, even if another activity is current
 * by then.
 */
using System;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Dormevel.Mobile.Core.Utils.Dialogs.Contracts;
using Dormevel.Mobile.Droid.AL.Contracts;
using Dormevel.Mobile.Droid.AL.Utils.Contracts;

namespace Dormevel.Mobile.Droid.AL.Utils
{
    public sealed class LoaderUtils : ILoaderUtils
    {
        private ProgressBar _progressBar;

        private ILoaderContainer _startedLoaderContainer;

        public void Show(string message, string cancelCaption = null, Action cancelCallback = null)
        {
            var app = (App)Application.Context;
            var activity = app.CurrentActivity;

            activity?.RunOnUiThread(() =>
            {
                // This callback already runs on the UI thread, so the nested RunOnUiThread in Hide
                // runs at once. The previous container is cleared before the new one is recorded.
                Hide();

                // An activity that is not an ILoaderContainer gets no spinner, and the tracked
                // container stays null.
                if (activity is ILoaderContainer container)
                {
                    container.ShowSpinner(message, cancelCaption, cancelCallback);
                    _startedLoaderContainer = container;
                }
            });
        }

        public void Hide()
        {
            var app = (App)Application.Context;
            var activity = app.CurrentActivity;
            // With no current activity, nothing runs and the tracked container is kept for a later
            // Hide.
            activity?.RunOnUiThread(() =>
            {
                if (_startedLoaderContainer != null)
                {
                    _startedLoaderContainer.HideSpinner();
                    _startedLoaderContainer = null;
                }
            });
        }

        public void ShowProgressBarIfExist()
        {
            var app = (App)Application.Context;
            var activity = app.CurrentActivity;
            activity?.RunOnUiThread(() =>
            {
                // This re-reads CurrentActivity inside the callback rather than using the captured
                // activity.
                if (app.CurrentActivity is IProgressBarHolder progressBarHolder && progressBarHolder.ProgressBar != null)
                {
                    _progressBar = progressBarHolder.ProgressBar;
                    _progressBar.Visibility = ViewStates.Visible;
                }
            });
        }

        public void HideProgressBar()
        {
            var app = (App)Application.Context;
            var activity = app.CurrentActivity;
            activity?.RunOnUiThread(() =>
            {
                if (_progressBar != null)
                {
                    // Invisible keeps the bar's layout space, unlike Gone.
                    _progressBar.Visibility = ViewStates.Invisible;
                    _progressBar = null;
                }
            });
        }
    }
}
