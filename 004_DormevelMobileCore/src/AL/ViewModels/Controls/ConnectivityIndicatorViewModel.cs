/*
 * Describes the connectivity banner's message, background color and autohide timeout. Instances
 * come from the two internal factory methods: the reachable state hides itself after 3 seconds and
 * the unreachable state stays visible.
 */
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.AL.ViewModels.Controls
{
    public sealed class ConnectivityIndicatorViewModel
    {
        public string Message { get; internal set; }
        public string BackgroundColor { get; internal set; }

        /// <summary>
        /// Derived from the timeout: Reachable's 3 gives true, Unreachable's 0 gives false, and a
        /// negative value would also give false.
        /// </summary>
        public bool Autohide => AutohideTimeoutSec > 0d;
        public double AutohideTimeoutSec { get; internal set; }

        internal static ConnectivityIndicatorViewModel Reachable()
        {
            var viewModel = new ConnectivityIndicatorViewModel
            {
                Message = AppStrings.ConnectivityIndicator_Reachable_Message,
                BackgroundColor = GlobalConstants.Color.GreenPredictionChart,
                AutohideTimeoutSec = 3
            };
            return viewModel;
        }

        internal static ConnectivityIndicatorViewModel Unreachable()
        {
            var viewModel = new ConnectivityIndicatorViewModel
            {
                Message = AppStrings.ConnectivityIndicator_Unreachable_Message,
                BackgroundColor = GlobalConstants.Color.DormevelOrange,
                AutohideTimeoutSec = 0
            };

            return viewModel;
        }
    }
}
