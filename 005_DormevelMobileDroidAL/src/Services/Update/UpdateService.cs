/*
 * Runs app updates on a repeating loop inside a started Android service. Each pass makes sure the
 * user is initialised, asks UpdaterLauncher to process important updates, then waits
 * UpdateInterval before the next pass. OnStartCommand reads the just-logged-in flag and starts the
 * loop only once; OnDestroy asks the launcher to stop and sets the flag that ends the loop. The
 * binder, connection and event-args types are marked obsolete; the connection keeps the
 * UpdateServiceBinder it receives and raises events on connect and disconnect.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Dormevel.Mobile.Core;
using Dormevel.Mobile.Core.BL.Auth;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Common;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Core.Utils.WebClient;
using Dormevel.Mobile.Droid.AL.Screens;

namespace Dormevel.Mobile.Droid.AL.Services.Update
{
    [Service]
    [Preserve(AllMembers = true)]
    public sealed class UpdateService : Service
    {
        private readonly string Caller = "UpdateService";
        private readonly ILogger _logger;

        /// <summary>
        /// Starts true and is cleared after the first pass, so only the first pass runs with the
        /// logged-in flag unless a later start command sets it again.
        /// </summary>
        private bool _justLoggedIn;
        /// <summary>
        /// Checked only after each delay, so the loop ends up to one interval after a stop is
        /// requested.
        /// </summary>
        private bool _stopWorkerThread;
        private Thread _workerThread;

        private UpdaterLauncher _updaterLauncher;

        public UpdateService()
        {
            _logger = App.IoCContainer.Resolve<ILogger>();
            _justLoggedIn = true;
        }

        public override void OnCreate()
        {
            base.OnCreate();
            _updaterLauncher = App.IoCContainer.Resolve<UpdaterLauncher>();
        }

        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            // A sticky restart delivers a null intent, in which case the previous value is kept; a
            // missing extra reads as false.
            if (intent != null)
                _justLoggedIn = intent.GetBooleanExtra(AppConstants.UpdateService.IsUserJustLoggedIn, false);

            // start request processing in a separate worker thread
            if (_workerThread == null)
            {
                // The field stays set after the loop is started, so later start commands never
                // create a second thread.
                _workerThread = new Thread(ProcessPeriodicUpdates);
                // Later start commands reuse the loop already running instead of starting another.
                _workerThread.Start();
            }

            // Sticky makes the system recreate the service after it is killed, calling
            // OnStartCommand again with a null intent.
            return StartCommandResult.Sticky;
        }

        public override IBinder OnBind(Intent intent)
        {
            // Returning null means clients cannot bind to this service.
            return null;
        }

        public override void OnDestroy()
        {
            StopPeriodicUpdates();
            base.OnDestroy();
        }

        private async void ProcessPeriodicUpdates()
        {
            do
            {
                try
                {
                    await InitUser();
                    await _updaterLauncher.ProcessUpdates(RequestPriority.Important, _justLoggedIn);
                }
                catch (Exception ex)
                {
                    _logger.Error(Caller, ex.Message, ex);
                }
                // Cleared after every pass, including one that ended in an exception.
                App.IsFirstRun = false;
                _justLoggedIn = false;
                await Task.Delay(GlobalConstants.Update.UpdateInterval);
            } while (!_stopWorkerThread);
        }

        private void StopPeriodicUpdates()
        {
            _updaterLauncher?.RequestStopUpdates();
            _stopWorkerThread = true;
        }

        private async Task InitUser()
        {
            var authManager = App.IoCContainer.Resolve<IAuthenticationManager>();
            // The user is initialised only when onboarding has not yet been started.
            if (authManager.OnboardingStatus.IsNotInitiated())
                await authManager.InitUser();
        }
    }

    [Obsolete]
    public sealed class UpdateServiceBinder : Binder
    {
        public UpdateService Service { get; set; }
        public bool IsBound { get; set; }

        public UpdateServiceBinder(UpdateService service)
        {
            Service = service;
        }
    }

    [Obsolete]
    public sealed class UpdateServiceConnection : Java.Lang.Object, IServiceConnection
    {
        public UpdateServiceBinder Binder;
        /// <summary>
        /// The empty default handlers let the events be raised without a null check.
        /// </summary>
        public event EventHandler<UpdateServiceConnectedEventArgs> ServiceConnected = (a, b) => { };
        public event EventHandler<UpdateServiceConnectedEventArgs> ServiceDisconnected = (a, b) => { };
        private readonly BaseActivity _activity;

        public UpdateServiceConnection(BaseActivity activity)
        {
            if (activity != null)
            {
                _activity = activity;
            }
        }

        public void OnServiceConnected(ComponentName name, IBinder service)
        {
            // A binder of any other type is ignored, and ServiceConnected is not raised.
            if (!(service is UpdateServiceBinder updateServiceBinder)) return;
            Binder = updateServiceBinder;
            Binder.IsBound = true;

            ServiceConnected(this, new UpdateServiceConnectedEventArgs { Binder = service });
        }

        public void OnServiceDisconnected(ComponentName name)
        {
            Binder.IsBound = false;
            ServiceDisconnected(this, new UpdateServiceConnectedEventArgs { Binder = Binder });
        }
    }

    [Obsolete]
    public sealed class UpdateServiceConnectedEventArgs : EventArgs
    {
        public IBinder Binder { get; set; }
    }
}
