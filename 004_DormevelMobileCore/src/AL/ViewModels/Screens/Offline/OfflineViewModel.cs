/*
 * Drives the offline screen: it waits for a real connection while the view is visible, then runs
 * the action chosen in its navigation parameter. ViewCreated fixes that action in a launcher.
 * ViewAppeared subscribes to the connection helper and starts waiting, and ViewDisappeared or
 * ViewDestroy unsubscribe and stop it. The launcher acts only for AppInit, which runs application
 * initialization again; every other action value does nothing.
 */
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.AL.InternetReachability.Contracts;
using System;
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.Offline
{
    public sealed class OfflineViewModel : BaseScreenViewModel<OfflineNavigationParameter>
    {
        private IActualConnectionHelper _connectionHelper;

        private OnConnectedActionLauncher _onConnectedAction;

        /// <summary>
        /// Resolved from the container on first use and then reused for all subscribe, unsubscribe
        /// and stop calls.
        /// </summary>
        private IActualConnectionHelper ActualConnectionHelper => _connectionHelper ?? (_connectionHelper = IoCContainer.Resolve<IActualConnectionHelper>());

        public string TitleText => AppStrings.OfflineScreen_Title;

        public string DescriptionText => AppStrings.OfflineScreen_Description;

        public override void ViewCreated()
        {
            base.ViewCreated();

            // No parameter means OfflineViewModelOnConnectedAction.Undefined, so a connection event
            // does nothing.
            _onConnectedAction = new OnConnectedActionLauncher(NavigationParameter?.OnConnectedAction ?? OfflineViewModelOnConnectedAction.Undefined);
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();

            this.ActualConnectionHelper.ConnectionEstablished += this.ConnectionHelper_ConnectionEstablished;
            this.ActualConnectionHelper.StartWaitingActualConnection();
        }

        public override void ViewDisappeared()
        {
            this.ActualConnectionHelper.ConnectionEstablished -= this.ConnectionHelper_ConnectionEstablished;
            this.ActualConnectionHelper.Stop();

            base.ViewDisappeared();
        }

        public override void ViewDestroy()
        {
            // Same cleanup as ViewDisappeared, so the helper is stopped and unsubscribed whichever
            // of the two runs. Removing a handler that is not attached is a no-op for a C# event.
            this.ActualConnectionHelper.ConnectionEstablished -= this.ConnectionHelper_ConnectionEstablished;
            this.ActualConnectionHelper.Stop();

            base.ViewDestroy();
        }

        private void ConnectionHelper_ConnectionEstablished(object sender, EventArgs e)
        {
            _onConnectedAction?.LaunchAction();
        }
    }

    internal sealed class OnConnectedActionLauncher
    {
        private readonly OfflineViewModelOnConnectedAction _onConnectedAction;

        public OnConnectedActionLauncher(OfflineViewModelOnConnectedAction onConnectedAction)
        {
            _onConnectedAction = onConnectedAction;
        }

        public void LaunchAction()
        {
            // Only AppInit has a case; Undefined and any other value fall through with no effect.
            switch (_onConnectedAction)
            {
                case OfflineViewModelOnConnectedAction.AppInit:
                    App.Instance?.Init();
                    break;
            }
        }
    }
}
