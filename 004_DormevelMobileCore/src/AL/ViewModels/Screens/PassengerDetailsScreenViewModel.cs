/*
 * Fills a read-only passenger details screen from one passenger of an order's best air itinerary.
 * Init takes the order from the shared-trip manager for foreign-owned trips and from the order
 * manager otherwise, stores the chosen passenger, then calls one getter per field. Each getter
 * returns the DefaultEmptyValue placeholder when data is missing. Each section's visibility flag
 * is true when at least one of its values differs from that placeholder. The properties raise no
 * change notifications, so the view has to read them after Init.
 */
using System;
using System.Globalization;
using System.Linq;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.SharedTrip;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Extensions;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Helpers;
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens
{
    public class PassengerDetailsScreenViewModel : BaseScreenViewModel
    {
        /// <summary>
        /// The month name comes from the current culture when formatting, e.g. 5 March 1990 becomes
        /// "March 5 1990".
        /// </summary>
        private const string DateFormat = "MMMM d yyyy";
        
        public string FullName { get; private set; }
        public string[] TicketNumbersArray { get; private set; }
        public string Birthday { get; private set; }
        
        public bool IsMealRequestSectionVisible { get; private set; }
        public string MealRequest { get; private set; }
        
        public bool IsSpecialAssistanceSectionVisible { get; private set; }
        public string SpecialAssistance { get; private set; }
        
        public bool IsSpeedyCheckSectionVisible { get; private set; }
        public string PassportNumber { get; private set; }
        public string PassportExpirationDate { get; private set; }
        public string PassportCountry { get; private set; }
        public string Nationality { get; private set; }
        
        public bool IsFrequentFlyerSectionVisible { get; private set; }
        public string AirlineAccountNumber { get; private set; }
        public string MembershipAirline { get; private set; }
        
        /// <summary>
        /// Placeholder for missing values; IsNotEmpty compares against it, so a real value equal to
        /// this text would hide its section.
        /// </summary>
        private readonly string DefaultEmptyValue = AppStrings.DefaultEmptyValue;
        private OrderAirItineraryPassengerViewModel _passengerDetails;
        private readonly IOrderManager _orderManager;
        private readonly ISharedTripManager _sharedTripManager;


        public PassengerDetailsScreenViewModel(IOrderManager orderManager, ISharedTripManager sharedTripManager)
        {
            _orderManager = orderManager;
            _sharedTripManager = sharedTripManager;
        }

        public virtual void Init(String id, int passengerIndex, OwnerTypeEnum ownerType)
        {
            // A foreign owner means the order is reached through a shared trip, whose Order may be
            // null.
            OrderViewModel orderToPass;

            if (ownerType == OwnerTypeEnum.Foreign)
            {
                SharedTripViewModel sharedTripViewModel = _sharedTripManager.Get(id);
                orderToPass = sharedTripViewModel?.Order;
            }
            else
            {
                orderToPass = _orderManager.Get(id);
            }
            
            // If the order, its air part or its best itinerary is missing, Init returns early and
            // every property keeps its previous value: null and false on a fresh instance.
            if(orderToPass == null || orderToPass.Air == null || orderToPass.Air.AirItineraryBest == null)
            {
                return;
            }

            // Also returns early when there are no passengers or the index is past the end, e.g.
            // index 2 with 2 passengers.
            if (orderToPass.Air.AirItineraryBest.Passengers == null
                || !orderToPass.Air.AirItineraryBest.Passengers.Any()
                || orderToPass.Air.AirItineraryBest.Passengers.Length <= passengerIndex)
            {
                return;
            }
            
            _passengerDetails = orderToPass.Air.AirItineraryBest.Passengers[passengerIndex];
            FullName = GetFullName();
            // Ticket numbers are taken as they are, with no placeholder, so they can be null.
            TicketNumbersArray = _passengerDetails.TicketNumbers;
            Birthday = GetBirthday();
            
            MealRequest = GetMealRequest();
            IsMealRequestSectionVisible = IsNotEmpty(MealRequest);
            SpecialAssistance = GetSpecialAssistance();
            IsSpecialAssistanceSectionVisible = IsNotEmpty(SpecialAssistance);
            PassportNumber = GetPassportNumber();
            PassportExpirationDate = GetPassportExpDate();
            PassportCountry = GetPassportCountry();
            Nationality = GetNationality();
            
            // The passport section appears if any one of its four values is a real value.
            IsSpeedyCheckSectionVisible = IsNotEmpty(PassportNumber)
                                          || IsNotEmpty(PassportExpirationDate)
                                          || IsNotEmpty(PassportCountry)
                                          || IsNotEmpty(Nationality);
            
            AirlineAccountNumber = GetAirlineAccountNumber();
            MembershipAirline = GetMembershipAirline();
            IsFrequentFlyerSectionVisible = IsNotEmpty(AirlineAccountNumber) || IsNotEmpty(MembershipAirline);
        }

        /// <summary>
        /// Uses string equality with the placeholder only; any other text, including null, counts
        /// as present.
        /// </summary>
        public bool IsNotEmpty(string valueToCheck)
        {
            return valueToCheck != DefaultEmptyValue;
        }

        private string GetFullName()
        {
            // Falls back to an empty string rather than the placeholder; the name drives no
            // visibility flag.
            return _passengerDetails?.FullName ?? string.Empty;
        }

        private string GetBirthday()
        {
            if (_passengerDetails == null || _passengerDetails.Person == null)
            {
                return DefaultEmptyValue;
            }
            // DateOfBirth is formatted without a validity check, unlike the passport expiry date.
            return _passengerDetails.Person.DateOfBirth.ToString(DateFormat);
        }

        private string GetMealRequest()
        {
            if (_passengerDetails == null || _passengerDetails.BookingInfo == null)
            {
                return DefaultEmptyValue;
            }
            // Only the first booking-info entry is read; meal requests on later entries are not
            // shown.
            var passenger = _passengerDetails.BookingInfo.FirstOrDefault();

            if (passenger == null)
            {
                return DefaultEmptyValue;
            }
            
            // The meal code is turned into readable text, and the result passes through NotEmpty
            // with the placeholder as its argument.
            var mealFromCode = passenger.Meal.GetHumanReadableMealStringByCode();
            return mealFromCode.NotEmpty(DefaultEmptyValue);
        }

        private string GetSpecialAssistance()
        {
            if (_passengerDetails == null || _passengerDetails.BookingInfo == null)
            {
                return DefaultEmptyValue;
            }
            var passenger = _passengerDetails.BookingInfo.FirstOrDefault();

            if (passenger == null)
            {
                return DefaultEmptyValue;
            }
            
            // Follows the same steps as the meal request, using the assistance code lookup
            // instead.
            var assistantFromCode = passenger.Assistance.GetHumanReadableAssistantStringByCode();
            return assistantFromCode.NotEmpty(DefaultEmptyValue);
        }

        private string GetPassportNumber()
        {
            if (_passengerDetails == null || _passengerDetails.Person == null)
            {
                return DefaultEmptyValue;
            }
            return _passengerDetails.Person.PassportNo.NotEmpty(DefaultEmptyValue);
        }

        private string GetPassportExpDate()
        {
            if (_passengerDetails == null || _passengerDetails.Person == null)
            {
                return DefaultEmptyValue;
            }

            var strDate = _passengerDetails.Person.PassportExpirationDate;
            DateTime resultDateTime = DateTime.MinValue;
            // Blank input, or text that does not parse with the invariant culture, yields the
            // placeholder; "2030-03-05" would parse and be shown as "March 5 2030".
            if (string.IsNullOrWhiteSpace(strDate) || !DateTime.TryParse(strDate, CultureInfo.InvariantCulture.DateTimeFormat, DateTimeStyles.None,out resultDateTime))
            {
                return DefaultEmptyValue;
            }

            // A parsed DateTime.MinValue is also treated as no date.
            if (resultDateTime == DateTime.MinValue)
            {
                return DefaultEmptyValue;
            }
            return resultDateTime.ToString(DateFormat);
        }

        private string GetPassportCountry()
        {
            if (_passengerDetails == null || _passengerDetails.Person == null)
            {
                return DefaultEmptyValue;
            }
            return _passengerDetails.Person.PassportCountry.NotEmpty(DefaultEmptyValue);
        }
        
        private string GetNationality()
        {
            if (_passengerDetails == null || _passengerDetails.Person == null)
            {
                return DefaultEmptyValue;
            }
            return _passengerDetails.Person.Nationality.NotEmpty(DefaultEmptyValue);
        }

        private string GetAirlineAccountNumber()
        {
            if (_passengerDetails == null || _passengerDetails.FrequentTraveler == null)
            {
                return DefaultEmptyValue;
            }
            // Only the first frequent-traveler account is used, both for the number here and for
            // the airline alias below.
            var account = _passengerDetails.FrequentTraveler.FirstOrDefault();
            if (account != null)
            {
                return account.AccountNumber.NotEmpty(DefaultEmptyValue);
            }
            return DefaultEmptyValue;
        }

        private string GetMembershipAirline()
        {
            if (_passengerDetails == null || _passengerDetails.FrequentTraveler == null)
            {
                return DefaultEmptyValue;
            }

            var account = _passengerDetails.FrequentTraveler.FirstOrDefault();
            if (account != null)
            {
                // The account's Alias is what the screen shows as the membership airline.
                return account.Alias.NotEmpty(DefaultEmptyValue);
            }
            return DefaultEmptyValue;
        }
    }
}
