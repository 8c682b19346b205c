/*
 * Maps each PassengerType to its localized plural title and its age-range description. Any value
 * not listed in a switch gives an empty string.
 */
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.BL.Data.Enums
{
    public static class PassengerTypeExtension
    {
        /// <summary>
        /// Returns plural labels, for example Adult gives the Passengers_Adults resource.
        /// </summary>
        public static string GetPassengerTypeTitle(this PassengerType passengerType)
        {
            switch (passengerType)
            {
                case PassengerType.Adult:
                    return AppStrings.Passengers_Adults;
                case PassengerType.Child:
                    return AppStrings.Passengers_Children;
                case PassengerType.Infant:
                    return AppStrings.Passengers_Infants;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Returns the age-range text that goes under each passenger title.
        /// </summary>
        public static string GetPassengerTypeAgeDescription(this PassengerType passengerType)
        {
            switch (passengerType)
            {
                case PassengerType.Adult:
                    return AppStrings.Passengers_AdultsDescription;
                case PassengerType.Child:
                    return AppStrings.Passengers_ChildrenDescription;
                case PassengerType.Infant:
                    return AppStrings.Passengers_InfantsDescription;
                default:
                    return string.Empty;
            }
        }
    }
}
