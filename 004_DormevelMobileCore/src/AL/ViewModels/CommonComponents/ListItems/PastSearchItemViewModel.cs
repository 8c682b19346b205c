/*
 * List item view model for a past air search. It inherits the search entity, so the item is its
 * own data. It turns route, dates, cabin, passenger counts and price trend into display strings
 * and colours. Most strings are computed on first read and cached in a backing field, with null
 * meaning not yet computed. Later changes to the underlying fields are therefore not reflected.
 * Route text gets a five-space indent unless the search has been viewed.
 */
using System;
using System.Linq;
using System.Text;
using Dormevel.Mobile.Core.BL.Data.Extensions;
using Dormevel.Mobile.Core.DAL.Entities.Deals;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils.Extentions;
using Dormevel.Mobile.Core.Utils.Formatters;

namespace Dormevel.Mobile.Core.AL.ViewModels.CommonComponents.ListItems
{
    /// <summary>
    /// Data exposes the instance itself, typed as the entity.
    /// </summary>
    public class PastSearchItemViewModel : AirPastSearchEntity
    {
        public AirPastSearchEntity Data => this;

        /// <summary>
        /// The "new" members hide same-named base members. These private ones feed Legs and
        /// TripDates, while code that uses the base type still sees the base values.
        /// </summary>
        private new string DepartureFormattedText
        {
            get
            {
                if (_departureFormattedText == null)
                {
                    _departureFormattedText = DepartureDate.FormattedDate();
                }

                return _departureFormattedText;
            }
        }

        private string _departureFormattedText;

        /// <summary>
        /// Empty when there is no return date.
        /// </summary>
        private new string ArrivalFormattedText
        {
            get
            {
                if (_arrivalFormattedText == null)
                {
                    _arrivalFormattedText = ReturnDate.HasValue ? ReturnDate.Value.FormattedDate() : string.Empty;
                }

                return _arrivalFormattedText;
            }
        }

        private string _arrivalFormattedText;

        /// <summary>
        /// From is indented here, and Legs trims and re-indents the joined text, so the route ends
        /// up with exactly one indent.
        /// </summary>
        private new string From
        {
            get
            {
                if (_from == null)
                {
                    _from = PutIndentIfNewItem(GetAvailableCityDescription(DepartureLocationId, DepartureLocationName));
                }

                return _from;
            }
        }

        private string _from;

        private new string To
        {
            get
            {
                if (_to == null)
                {
                    _to = GetAvailableCityDescription(ArrivalLocationId, ArrivalLocationName);
                }

                return _to;
            }
        }

        private string _to;

        /// <summary>
        /// Multi-city searches use the comma-delimited location list; otherwise From and To are
        /// joined with the round-trip arrows or a single leg arrow. For example, unviewed Paris
        /// (CDG) to Rome (FCO) one way yields five spaces, then "Paris (CDG)", the leg arrow and
        /// "Rome (FCO)".
        /// </summary>
        public new string Legs
        {
            get
            {
                if (_legs == null)
                {
                    _legs = PutIndentIfNewItem(TripType == BL.Data.Enums.TripType.MultiCity
                        ? GetMultyCityDescription()
                        : string.Join(
                            TripType == BL.Data.Enums.TripType.RoundTrip
                                ? GlobalConstants.Symbol.RoundTripArrows
                                : GlobalConstants.Symbol.LegArrow, From, To));
                }

                return _legs;
            }
        }

        private string _legs;

        /// <summary>
        /// True when any leg has a positive departure date offset; a null LegSummary counts as not
        /// flexible.
        /// </summary>
        private bool _isFlex => LegSummary?.Any(l => l.DepartureDateOffsetPositive > 0) ?? false;

        public string TripDates
        {
            get
            {
                if (_tripDates == null)
                {
                    _tripDates = GetTripPeriod();
                }

                return _tripDates;
            }
        }

        private string _tripDates;

        public string CabinTypeTitle
        {
            get
            {
                if (_cabinTypeTitle == null)
                {
                    _cabinTypeTitle = CabinType.GetCabinTypeTitle();
                }

                return _cabinTypeTitle;
            }
        }

        private string _cabinTypeTitle;

        /// <summary>
        /// Sums the five passenger type counts, for example 2 + 1 + 0 + 0 + 0 gives "x3".
        /// </summary>
        public string TotalPassengers
        {
            get
            {
                if (_totalPassengers == null)
                {
                    _totalPassengers = $"x{ADTCnt + CHDCnt + INFCnt + SRCCnt + YTNCnt}";
                }

                return _totalPassengers;
            }
        }

        private string _totalPassengers;

        /// <summary>
        /// The later of OffsetPosted and DatePosted. A null OffsetPosted becomes DateTime.MinValue
        /// so DatePosted wins, and on a tie DatePosted is used.
        /// </summary>
        public DateTime FoundDate =>
            (OffsetPosted ?? DateTime.MinValue) > DatePosted ? OffsetPosted ?? DateTime.MinValue : DatePosted;

        public string FoundDateFormattedText
        {
            get
            {
                if (_foundDateFormattedText == null)
                {
                    _foundDateFormattedText = string.Format(AppStrings.PastSearch_Found_Text,
                        FoundDate.ToLocalTime().FormattedDate());
                }

                return _foundDateFormattedText;
            }
        }

        private string _foundDateFormattedText;

        /// <summary>
        /// Only a positive amount counts as a price; zero or negative amounts show "Price unknown"
        /// in grey.
        /// </summary>
        public bool HasPrice => PriceAmount > 0;

        public string PriceFormattedText => HasPrice
            ? PriceAmount.ToMoneyString(Currency)
            : "Price unknown";

        public string PriceColorHex => HasPrice
            ? "#333333"
            : GlobalConstants.Color.GrayText;

        /// <summary>
        /// A trend is shown only with a known price and a non-zero offset. The text always shows
        /// the absolute amount, and the direction is shown by colour: a positive offset is red,
        /// otherwise green.
        /// </summary>
        public bool IsAnyTrend => HasPrice && OffsetAmount != 0;

        public bool IsUpTrend => OffsetAmount > 0;

        public string TrendFormattedText => Math.Abs(OffsetAmount).ToMoneyString(Currency);

        public string TrendColorHex => IsUpTrend
            ? GlobalConstants.Color.Red
            : GlobalConstants.Color.Green;

        /// <summary>
        /// Subclasses can override this to turn off the unviewed indent in Legs.
        /// </summary>
        protected virtual bool IsIndentForNewItemNeeded => true;

        public string PriceFromText => GetPriceFromText();

        public string PriceFromShortText => HasPrice
            ? PriceAmount.ToMoneyString(Currency)
            : string.Empty;

        public PastSearchItemViewModel()
        {
        }

        /// <summary>
        /// Passes the flex flag and every leg's departure date to DateFormatter.
        /// </summary>
        private string GetTripPeriod()
        {
            var depDates = LegSummary.Select(l => l.DepartureDate).ToArray();
            return DateFormatter.GetDatesTitle(_isFlex, 3, depDates);
        }

        /// <summary>
        /// Returns empty when both values are missing and "Name (ID)" when both are present, for
        /// example "Paris (CDG)".
        /// </summary>
        private string GetAvailableCityDescription(string locationId, string locationName)
        {
            bool isIdEmpty = string.IsNullOrEmpty(locationId);
            bool isNameEmpty = string.IsNullOrEmpty(locationName);
            if (isIdEmpty && isNameEmpty)
                return string.Empty;

            if (!isIdEmpty && !isNameEmpty)
            {
                return $"{locationName} ({locationId})";
            }
            return locationName.NotEmpty(string.Empty) + locationId.NotEmpty(string.Empty);
        }

        //// For multycity return orig and any order destinations
        private string GetMultyCityDescription()
        {
            var stringBuilder = new StringBuilder();
            var locationsNames = LegsLocationsDelimited.Split(',');
            for (var i = 0; i < locationsNames.Length; i += 2)
            {
                var forigLocationName = locationsNames[i];
                if (i == 0)
                    stringBuilder.Append(forigLocationName);
                else
                {
                    var forigPrevLocationName = locationsNames[i - 1];
                    if (forigLocationName == forigPrevLocationName)
                        stringBuilder.Append(" — " + forigLocationName);
                    else
                        stringBuilder.Append(" — " + forigPrevLocationName + ", " + forigLocationName);

                    if (i + 2 == locationsNames.Length)
                        stringBuilder.Append(" — " + locationsNames[i + 1]);
                }
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Trims first, so applying it to text that is already indented does not stack the spaces.
        /// The five-space prefix is added only when IsViewed() is false.
        /// </summary>
        private string PutIndentIfNewItem(string stringToPut)
        {
            if (!IsIndentForNewItemNeeded)
                return stringToPut;

            stringToPut = stringToPut.Trim();
            return IsViewed() ? stringToPut : stringToPut.Insert(0, "     ");
        }

        /// <summary>
        /// If the localized prefix or the money formatting throws, the error is logged through a
        /// logger resolved at that moment. The fallback then uses a fixed English "from" prefix.
        /// </summary>
        private string GetPriceFromText()
        {
            try
            {
                return HasPrice
                    ? AppStrings.From.ToLower() + " " + PriceAmount.ToMoneyString(Currency)
                    : "Price unknown";
            }
            catch (Exception e)
            {
                App.IoCContainer.Resolve<Utils.Logger.Contracts.ILogger>().Error(nameof(GetPriceFromText), e.Message, e);
                return HasPrice
                    ? "from " + PriceAmount.ToMoneyString(Currency)
                    : "Price unknown";
            }
        }
    }
}
