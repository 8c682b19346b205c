/*
 * Runs one update pass for each scheduled job and registers that job as periodic. OnStartJob moves
 * the work to a background task and returns true, telling the system the job is still running; the
 * task's finally block clears IsFirstRun and calls JobFinished even when the update throws.
 * OnStopJob asks the launcher to stop and returns false, so the interrupted run is not retried.
 */
using System;
using Android.App;
using Android.App.Job;
using Android.Content;
using Java.Lang;
using Dormevel.Mobile.Core.BL.Updater.Common;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.BL.Auth;
using Dormevel.Mobile.Core;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Core.Utils.WebClient;

namespace Dormevel.Mobile.Droid.AL.Services.UpdateJob
{
    [Service(Exported = true, Permission = "android.permission.BIND_JOB_SERVICE")]
    public class UpdateJob : JobService
    {
        private readonly Core.BL.Updater.Common.UpdaterLauncher _updaterLauncher;
        private readonly ILogger _logger;

        private string _caller = "UpdateJob";

        public UpdateJob()
        {
            _updaterLauncher = App.IoCContainer.Resolve<UpdaterLauncher>();
            _logger = App.IoCContainer.Resolve<ILogger>();
        }

        public override bool OnStartJob(JobParameters jobParams)
        {
            Task.Run(async () => {
                try
                {
                    await InitUser();
                    await _updaterLauncher.ProcessUpdates(RequestPriority.Important);
                }
                catch (System.Exception ex)
                {
                    _logger.Error(_caller, ex.Message, ex);
                }
                finally
                {
                    App.IsFirstRun = false;
                    // Passing false asks for no retry; later runs come from the periodic schedule.
                    this.JobFinished(jobParams, false);
                }
            });
            return true;
        }

        public override bool OnStopJob(JobParameters jobParams)
        {
            _updaterLauncher.RequestStopUpdates();
            return false;
        }

        private async Task InitUser()
        {
            var authManager = App.IoCContainer.Resolve<IAuthenticationManager>();
            if (authManager.OnboardingStatus.IsNotInitiated())
                await authManager.InitUser();
        }
    }

    public sealed class UpdateJobLauncher
    {
        private ComponentName serviceComponent = null;

        public bool Start()
        {
            serviceComponent = new ComponentName(Application.Context, Class.FromType(typeof(UpdateJob)));
            // Job id 1 is fixed, so scheduling again replaces the existing job instead of adding
            // one. The job needs any network connection, repeats every UpdateInterval in
            // milliseconds, and is persisted across device reboots.
            JobInfo jobInfo = new JobInfo.Builder(1, serviceComponent)
                .SetRequiredNetworkType(NetworkType.Any)
                .SetPeriodic((long)GlobalConstants.Update.UpdateInterval.TotalMilliseconds)
            .SetPersisted(true).Build();

            JobScheduler jobScheduler = (JobScheduler)Application.Context.GetSystemService(Context.JobSchedulerService);
            int isRegistered = (int)jobScheduler.Schedule(jobInfo);

            // Schedule returns either ResultSuccess or ResultFailure, so true means the job was
            // accepted.
            return isRegistered == JobScheduler.ResultSuccess;
        }
    }
}
