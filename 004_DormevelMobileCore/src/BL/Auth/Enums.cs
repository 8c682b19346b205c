/*
 * Holds the onboarding stage values, numbered 0 to 4 from no sign-in up to a full subscriber
 * profile, and the referral sources.
 */
namespace Dormevel.Mobile.Core.BL.Auth
{
    public enum OnboardingStatus
    {
        SignInLess = 0,
        SignedIn = 1,
        Subscriber = 2,
        SubscriberWithEmail = 3,
        SubscriberFullProfile = 4
    }
    
    public enum RefferalSource
    {
        Undefined,
        OrderCompletePopUp,
        AppSmsInvite,
        SharedTripPage,
        DormevelWebHomeSmall,
        DormevelWebHomeBig,
        DormevelWebSearchResultPrompt,
        DealsEmail
    }
}
