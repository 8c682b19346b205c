/*
 * Checks for an internet connection; when there is none, it shows the no-connection snack bar and
 * returns false. The reachability and alert services are resolved from App.IoCContainer on first
 * use and kept in static fields. SetTestDependecies can put other instances in place, because the
 * getters resolve only while the fields are null.
 */
using Dormevel.Mobile.Core.AL.InternetReachability.Contracts;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils.Dialogs.Contracts;

namespace Dormevel.Mobile.Core.Utils
{
    public static class ThirdPartyHelper
    {
        private static IInternetReachability _reachability;
        private static IInternetReachability Reachability => _reachability ?? (_reachability = App.IoCContainer.Resolve<IInternetReachability>());

        private static IAlertHelper _alertHelper;
        private static IAlertHelper AlertHelper => _alertHelper ?? (_alertHelper = App.IoCContainer.Resolve<IAlertHelper>());

        public static bool CheckConnection()
        {
            if (!Reachability.HasInternetConnection)
            {
                AlertHelper.ShowSnackBar(AppStrings.Error_Internet_NoConnection, 1350);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Passing null for either argument makes its getter resolve from the container again on
        /// next use.
        /// </summary>
        internal static void SetTestDependecies(IInternetReachability reachability, IAlertHelper alertHelper)
        {
            _reachability = reachability;
            _alertHelper = alertHelper;
        }
    }
}
