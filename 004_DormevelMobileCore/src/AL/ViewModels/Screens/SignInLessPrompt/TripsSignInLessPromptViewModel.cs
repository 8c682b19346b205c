/*
 * Trips sign-in prompt that fills Titles with the upcoming, shared, past and cancelled tab names.
 * It reports the trips screen source code for analytics and routes the auth button tap to
 * SignInUp.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Screens.Contracts;
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SignInLessPrompt
{
    public class TripsSignInLessPromptViewModel : TabbedSignInLessPromptViewModel, IAnalyticsNextViewSource
    {
        public string ScreenSourceCode => GlobalConstants.AnalyticsEvents.analytics_screen_source.trips.ToString();
        public override string PromptLabelText => AppStrings.TripsSignInLess_Label_Text;

        public TripsSignInLessPromptViewModel() : base()
        {
            // The order of this array is the tab order.
            Titles = new string[] { AppStrings.MyTrips_UpcomingTab_Title, AppStrings.MyTrips_SharedTab_Title, AppStrings.MyTrips_PastTab_Title, AppStrings.MyTrips_CancelledTab_Title };
        }

        public void OnAuthButtonTap()
        {
            this.SignInUp();
        }
    }
}
