/*
 * Lists the one-time actions. Each has an explicit number from 1 to 9 and a StartFromVersion tag
 * that OneShotActionUtils reads at run time.
 */
namespace Dormevel.Mobile.Core.BL.Data.Enums
{
    public enum OneShotActionType
    {
        [StartFromVersion("V3.0")]
        OnboardingTutorial = 1,

        [StartFromVersion("V3.0")]
        SearchResultsWasShownOnce = 2,
                
        [StartFromVersion("V3.3")]
        PastSearchesMergedAfterLogin = 3,

        [StartFromVersion("V3.3")]
        FeedMergedAfterLogin = 4,
                
        [StartFromVersion("V3.3.2")]
        OneShotMigratedToUserless = 5,

        [StartFromVersion("V3.3.5")]
        GrandCatchUpMigration = 6,

        [StartFromVersion("V3.4.4")]
        SearchResultsSortTutorialShown = 7,

        [StartFromVersion("V3.6")]
        TripTypeMigration = 8,

        [StartFromVersion("V3.7")]
        OfferDetailsFavoritesTutorial = 9,

    }
}
