/*
 * Trips prompt whose label depends on the number of upcoming trips that GetTripsCount fetches from
 * the order manager. UpcomingsCount starts at -1, which means not loaded, so the label shows the
 * loading text until a count is stored.
 */
using System;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SignInLessPrompt;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SubscriberWithFullProfile
{
    public class TripsWithFullProfileEmailViewModel : TripsSignInLessPromptViewModel
    {
        private IOrderManager _orderManager;
        private ILogger _logger;

        private string _initialPromptLabelText;

        private string Caller => "TripsWithFullProfileEmailViewModel";

        public override string AuthButtonTitle => AppStrings.EmptyState_BottomButtonText;

        /// <summary>
        /// A count of -1 gives the loading text and 0 gives AlredyHaveAccount. A positive count
        /// fills the HasTrips format with a suffix argument: 1 passes an empty suffix and 3 passes
        /// "s".
        /// </summary>
        public override string PromptLabelText {
            get {
                return UpcomingsCount != -1
                        ? (UpcomingsCount > 0
                            ? string.Format(AppStrings.Deeplinked_With_Full_Profile_Email_Home_Label_Text_HasTrips, UpcomingsCount, (UpcomingsCount == 1 ? string.Empty : "s"))
                            : AppStrings.AlredyHaveAccount)
                        : _initialPromptLabelText;
            }
        }

        public int UpcomingsCount { get; private set; }

        public TripsWithFullProfileEmailViewModel(ILogger logger, IOrderManager orderManager)
        {
            this._orderManager = orderManager;
            this._logger = logger;

            this._initialPromptLabelText = AppStrings.Home_LoadingTripsLabel;
            this.UpcomingsCount = -1;
        }

        public async Task GetTripsCount()
        {
            try
            {
                UpcomingsCount = await _orderManager.GetUpcomingsCount();
            }
            catch (Exception e)
            {
                // On failure the error is only logged. UpcomingsCount keeps its previous value,
                // which is -1 if nothing was ever loaded, so the label does not change.
                _logger?.Error(Caller, "GetTripsCount() exception: " + e.Message, e);
            }
        }
    }
}
