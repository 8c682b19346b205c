/*
 * A single shared resolver maps a PassengersCabinHelperType to a new helper instance.
 */
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;

namespace Dormevel.Mobile.Core.BL.SearchFlights
{
    public sealed class PassengerCabinResolver
    {
        public static PassengerCabinResolver Instance { get; }

        static PassengerCabinResolver()
        {
            Instance = new PassengerCabinResolver();
        }

        private PassengerCabinResolver()
        {
        }

        /// <summary>
        /// Each call creates a new helper, and an unlisted type yields null, so callers must check
        /// the result.
        /// </summary>
        public IHelper GetHelper(PassengersCabinHelperType helperType)
        {
            switch (helperType)
            {
                case PassengersCabinHelperType.SearchWizard:
                    return new SearchWizardHelper();
                case PassengersCabinHelperType.FavoriteItinerary:
                    return new FavoriteItineraryPassengersHelper();
                default:
                    return null;
            }
        }

    }
}
