/*
 * Holds the flight search being built in the search wizard and changes it only after a validator
 * approves a trial copy. Failures are reported through alert dialogs. Beside the working model it
 * keeps a backup, which in an exchange flow holds the booked itinerary. The backup drives per-leg
 * edit rights, calendar bounds, step navigation and the exchange validator. Models are filled from
 * user input, past searches, an existing order or an offer, and then used for navigation or the
 * exchange request. `ResetModel` must run before a fresh fill, and `SetSearchModelFromOrder` must
 * run before `GetExchangeRequest` or `IsInPenaltyFreePeriod`.
 */
using Dormevel.Mobile.Core.AL.ViewModels.CommonComponents.ListItems;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.FlightSearchForm;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Extension;
using Dormevel.Mobile.Core.BL.Data.Managers;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models;
using Dormevel.Mobile.Core.BL.Data.Models.Deals;
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Mappers;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;
using Dormevel.Mobile.Core.BL.SearchFlights.Validation;
using Dormevel.Mobile.Core.DAL.Entities;
using Dormevel.Mobile.Core.DAL.Repositories.Contracts;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils.Dialogs;
using Dormevel.Mobile.Core.Utils.Dialogs.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Dormevel.Mobile.Core.BL.SearchFlights
{
    public class SearchWizard : BaseManager, ISearchWizard, IExchangeWizard, IStepIndexResolver
    {
        /// <summary>
        /// Bit masks tested against the integer value of a validation result to pick which wizard
        /// screen to open. They are tested in order (locations, then dates, then passengers), so
        /// the first matching group wins when several are set.
        /// </summary>
        private const int LocationsValidationMask = 0x7F;
        private const int DatesValidationMask = 0x7F00;
        private const int PassengersValidationMask = 0x3F0000;
        /// <summary>
        /// How long, in milliseconds, the snackbar stays up after dates were shifted automatically.
        /// </summary>
        private const int DateShiftHintDurationMs = 3000;

        /// <summary>
        /// One-shot callback raised when a validation or empty-flight alert is dismissed. It is set
        /// only when a past search fails validation, and it clears itself when invoked, so later
        /// alerts do not repeat its navigation.
        /// </summary>
        private EventHandler AlertClosed;

        private readonly IRepository<DepositEntity> _depositRepository;
        private readonly IAlertHelper _alertHelper;
        private readonly ICoreNavigationService _navigator;
        private readonly ITicketingDateProvider _ticketingDateProvider;
        /// <summary>
        /// Working model that all setters and validators act on. It is replaced wholesale by
        /// `ResetModel` and `RestoreSearchModel`.
        /// </summary>
        private SearchModel _searchModel;
        /// <summary>
        /// Snapshot of the model taken by `BackupSearchModel`. It is null outside the exchange
        /// flow, and many methods treat null as "no booked trip, everything editable".
        /// </summary>
        private SearchModel _backupSearchModel;
        /// <summary>
        /// Exchange eligibility passed in with the order. It supplies per-leg mutability,
        /// seasonality dates and data for the exchange request.
        /// </summary>
        private IExchangeEligibilityResult _eligibilityResult;
        protected override string Caller => nameof(SearchWizard);
        /// <summary>
        /// Order being exchanged. It is assigned last in `SetSearchModelFromOrder` and cleared by
        /// `ResetModel`.
        /// </summary>
        public OrderViewModel OrderModel { get; private set; }

        public SearchWizard(
            IRepository<DepositEntity> depositRepository,
            IAlertHelper alertHelper,
            ICoreNavigationService navigator,
            IEventAggregator eventAggregator,
            ILogger logger,
            ITicketingDateProvider ticketingDateProvider) : base(eventAggregator, logger)
        {
            _depositRepository = depositRepository;
            _alertHelper = alertHelper;
            _navigator = navigator;
            _ticketingDateProvider = ticketingDateProvider;
            // Starts with a fresh model so `_searchModel` is never null after construction.
            ResetModel();
        }

        public void ResetModel()
        {
            // A new model also drops the backup and the order, which leaves exchange mode. Every
            // `CanModify*` check then returns true again.
            _searchModel = new SearchModel(GlobalConstants.WebSite.SearchClientKey, _ticketingDateProvider);
            _backupSearchModel = null;
            OrderModel = null;
        }

        public void BackupSearchModel()
        {
            // Stores a clone rather than the reference, so later edits to the working model do not
            // change the booked snapshot.
            _backupSearchModel = SearchModel.Clone(_searchModel);
        }

        public void RestoreSearchModel()
        {
            // With no backup, the working model is left untouched instead of being replaced with
            // null.
            if (_backupSearchModel == null) return;
            // Clones again so the backup stays usable for another restore.
            _searchModel = SearchModel.Clone(_backupSearchModel);
        }

        public SearchModel GetSearchModel() => _searchModel;

        public SearchModel GetOldSearchModel() => _backupSearchModel;

        /// <summary>
        /// Builds a cache key from the model signature followed by the adult, child and infant
        /// counts separated by pipes. For example, 2 adults, 1 child and no infants give
        /// "{Signature}|2|1|0".
        /// </summary>
        public string GetSignatureForCache()
        {
            var model = GetSearchModel();
            if (model == null) return string.Empty;
            return string.Format("{0}|{1}|{2}|{3}",
                model.Signature,
                model.Adults,
                model.Children,
                model.Infants
                );
        }

        public bool TrySetOriginDestination(GeoLocationModel origin, GeoLocationModel destination, int legIndex = -1)
        {
            // Applies the change to a clone first, so a rejected route never touches the working
            // model.
            SearchModel searchModelCopy = SearchModel.Clone(_searchModel);
            searchModelCopy.Flights.SetOriginDestination(origin, destination, legIndex);
            // Removes empty legs and recomputes the trip type on the copy only, so validation sees
            // the trip as it would actually be searched.
            ShrinkAndUpdateTripType(searchModelCopy);
            var searchModelValidationResult = GetValidator(FlowType.Regular).ValidateOriginAndDestination(searchModelCopy);

            if (searchModelValidationResult == SearchModelValidationResult.Success)
            {
                // Only the raw origin and destination are applied to the real model. Its empty
                // legs are kept.
                _searchModel.Flights.SetOriginDestination(origin, destination, legIndex);

                var tripType = searchModelCopy.Flights.TripType;
                var originalTripType = _searchModel.Flights.TripType;
                // The trip type inferred on the copy is carried over only when it became round
                // trip. Other inferred changes, such as falling back to one-way, are not applied
                // here.
                if (tripType == TripType.RoundTrip && originalTripType != tripType)
                {
                    _searchModel.Flights.TripType = tripType;
                }

                return true;
            }
            else
            {
                // Shows only the first failing message, which is the default `showSingle`
                // behaviour.
                ShowValidationMessage(searchModelValidationResult);
                return false;
            }
        }

        public bool TrySetPassengersAndCabinType(PassengersCabinModel passengersCabinModel)
        {
            // Same trial-copy pattern as the route setter: set passengers and cabin on a clone,
            // validate, then repeat on the real model only on success.
            var searchModelCopy = SearchModel.Clone(_searchModel);
            searchModelCopy.SetPassengers(passengersCabinModel.AdultsAmount, passengersCabinModel.ChildrenAmount, passengersCabinModel.InfantsAmount);
            searchModelCopy.SetCabinType(passengersCabinModel.CabinType);
            var searchModelValidationResult = GetValidator(FlowType.Regular).ValidatePassengers(searchModelCopy);

            if (searchModelValidationResult == SearchModelValidationResult.Success)
            {
                _searchModel.SetPassengers(
                    passengersCabinModel.AdultsAmount,
                    passengersCabinModel.ChildrenAmount,
                    passengersCabinModel.InfantsAmount);
                _searchModel.SetCabinType(passengersCabinModel.CabinType);
                return true;
            }
            else
            {
                ShowValidationMessage(searchModelValidationResult);
                return false;
            }
        }

        public bool TrySetTripDates(TripDatesModel tripDatesModel, FlowType flowType = FlowType.Regular)
        {
            // The date mutator may shift dates, so it runs on the copy before validation and runs
            // again on the real model after success.
            var searchModelCopy = SearchModel.Clone(_searchModel);
            var mutator = new AirTripDatesMutator(_ticketingDateProvider);
            mutator.MutateIfNeeded(searchModelCopy, tripDatesModel);
            SetTripDates(tripDatesModel, searchModelCopy);
            // Empty legs are removed only from the copy, so half-filled multi-city rows do not
            // fail the non-strict date check.
            RemoveEmptyLegs(searchModelCopy);
            var searchModelValidationResult = GetValidator(flowType).ValidateDatesNonStrict(searchModelCopy);

            if (searchModelValidationResult == SearchModelValidationResult.Success)
            {
                // The shift direction is taken from the second mutator run on the real model,
                // because that is the change the user will see.
                var direction = mutator.MutateIfNeeded(_searchModel, tripDatesModel);
                SetTripDates(tripDatesModel, _searchModel);
                ShowDateShiftHint(direction);
                return true;
            }
            else
            {
                ShowValidationMessage(searchModelValidationResult);
                return false;
            }
        }

        /// <summary>
        /// Returns false without running the validator when the user has already opted out of the
        /// warning. In that case both out lists stay null.
        /// </summary>
        public bool IsShortStaySuspected(FlowType flowType, out List<GeoLocationModel> geoModels, out List<double> shortStayEstimatedHrsList)
        {
            geoModels = null;
            shortStayEstimatedHrsList = null;

            var deposit = GetShortStayWarningDeposit();
            if (deposit != null) return false;

            var searchModelCopy = SearchModel.Clone(_searchModel);
            // Empty legs are dropped from a copy so they cannot produce short-stay estimates.
            RemoveEmptyLegs(searchModelCopy);

            return GetValidator(flowType).IsShortStaySuspect(searchModelCopy, out geoModels, out shortStayEstimatedHrsList);
        }

        /// <summary>
        /// Records the opt-out as a labelled deposit row. The row is inserted only if none exists
        /// yet, so repeated calls do not create duplicates.
        /// </summary>
        public void DoNotShowShortStayWarning()
        {
            try
            {
                var deposit = GetShortStayWarningDeposit();

                if (deposit == null)
                {
                    _depositRepository.Insert(new DepositEntity() { CreateDateUtc = DateTime.UtcNow, Label = GlobalConstants.DepositLabel.ShortStayWarning });
                }
            }
            catch (Exception ex)
            {
                // Storage errors are logged and swallowed. The warning will then simply show again
                // next time.
                Logger.Error(Caller, ex.Message, ex);
            }
        }

        /// <summary>
        /// Index -1 means "the default leg" and maps to leg 0. An index past the last leg yields
        /// null instead of throwing.
        /// </summary>
        public GeoLocationModel GetOrigin(int legIndex = -1)
        {
            var stepIndex = legIndex;
            if (stepIndex == -1)
            {
                stepIndex = 0;
            }
            var leg = _searchModel.Flights.Legs.ElementAtOrDefault(stepIndex);
            return leg?.Origin;
        }

        /// <summary>
        /// Same index rule as `GetOrigin`, but returns the destination of the chosen leg.
        /// </summary>
        public GeoLocationModel GetDestination(int legIndex = -1)
        {
            var stepIndex = legIndex;
            if (stepIndex == -1)
            {
                stepIndex = 0;
            }
            var leg = _searchModel.Flights.Legs.ElementAtOrDefault(stepIndex);
            return leg?.Destination;
        }

        public DateTime? GetDepartureDate(int legIndex = -1)
        {
            return GetDepartureDate(_searchModel, legIndex);
        }

        /// <summary>
        /// Returns null when the model is null, such as a missing backup, or when the requested leg
        /// does not exist.
        /// </summary>
        private static DateTime? GetDepartureDate(SearchModel searchModel, int legIndex)
        {
            if (searchModel == null) return null;
            if (legIndex == -1)
            {
                var leg = searchModel.Flights.Legs.FirstOrDefault();
                return leg?.DepartureDate;
            }
            else
            {
                var leg = searchModel.Flights.Legs.ElementAtOrDefault(legIndex);
                return leg?.DepartureDate;
            }
        }

        public DateTime? GetReturnDate()
        {
            return GetReturnDate(_searchModel);
        }

        /// <summary>
        /// The return date is the departure of the last leg, and only for round trips. Other trip
        /// types get `default(DateTime)`, which is `DateTime.MinValue`, rather than null.
        /// </summary>
        private static DateTime? GetReturnDate(SearchModel searchModel)
        {
            if (searchModel == null) return null;
            if (searchModel.Flights.TripType == TripType.RoundTrip)
            {
                var leg = searchModel.Flights.Legs.LastOrDefault();
                return leg?.DepartureDate;
            }
            return default(DateTime);
        }

        /// <summary>
        /// Reads the booked date from the backup. `DateTime.MinValue` marks a leg that has no
        /// booked counterpart.
        /// </summary>
        public DateTime? GetBookedDepartureDate(int legIndex = -1)
        {
            // Legs added beyond the booked ones during rerouting have no booked date.
            if (IsExtraExchangeLeg(legIndex))
            {
                return DateTime.MinValue;
            }

            if (legIndex == 1)
            {
                // When a booked round trip is being edited as multi-city, leg 1 is reported as
                // having no booked date instead of the booked return.
                if (_backupSearchModel.Flights.TripType == TripType.RoundTrip &&
                    _searchModel.Flights.TripType == TripType.MultiCity)
                {
                    return DateTime.MinValue;
                }
            }

            return GetDepartureDate(_backupSearchModel, legIndex);
        }

        public DateTime? GetBookedReturnDate()
        {
            // The trip type checked is the working one. If the user left round trip, no booked
            // return date applies.
            if (_searchModel.Flights.TripType != TripType.RoundTrip) return DateTime.MinValue;
            // In a round trip the return is the last leg, so that index is the one checked for
            // being an added rerouting leg.
            var stepIndex = _searchModel.Flights.Legs.Count - 1;

            if (IsExtraExchangeLeg(stepIndex)) return DateTime.MinValue;

            return GetReturnDate(_backupSearchModel);
        }

        /// <summary>
        /// Copies dates, passengers and cabin from a past search but keeps the current locations.
        /// Multi-city or null past searches are ignored.
        /// </summary>
        public void SetPastSearchWithoutLocations(AirPastSearchModel pastSearchModel)
        {
            if (pastSearchModel == null || pastSearchModel.TripType == TripType.MultiCity) return;

            try
            {
                // Any leg with a positive date offset turns on a ±3-day flexible window for the
                // whole trip. A round trip missing its return date gets `DateTime.MinValue`, which
                // later counts as "no date".
                var tripDatesModel = new TripDatesModel
                {
                    TripType = pastSearchModel.TripType,
                    FlexibleDatesOffset = pastSearchModel.LegSummary?.Any(l => l.DepartureDateOffsetPositive > 0) == true ? 3 : 0,
                    DepartureDates = pastSearchModel.TripType != TripType.RoundTrip
                        ? new[] { pastSearchModel.DepartureDate }
                        : new[] { pastSearchModel.DepartureDate, pastSearchModel.ReturnDate ?? DateTime.MinValue }
                };

                SetTripDates(tripDatesModel, _searchModel);
                _searchModel.SetPassengers((byte)pastSearchModel.ADTCnt, (byte)pastSearchModel.CHDCnt, (byte)pastSearchModel.INFCnt);
                _searchModel.SetCabinType(pastSearchModel.CabinType);
            }
            catch (Exception ex)
            {
                // Failures while copying are logged and leave whatever was already applied.
                Logger.Error(Caller, ex.Message, ex);
            }
        }

        /// <summary>
        /// Outside the change-dates flow the calendar spans the global ticketing window. In that
        /// flow each leg is bounded by neighbouring booked dates that cannot move.
        /// </summary>
        public (DateTime minDate, DateTime maxDate) GetCalendarDates(int legIndex, FlowType flowType)
        {
            if (flowType != FlowType.ChangeDates)
            {
                return (GetOverallMinCalendarDate(),
                    GetOverallMaxCalendarDate());
            }

            return (GetMinCalendarDate(legIndex),
                GetMaxCalendarDate(legIndex));
        }

        /// <summary>
        /// Outside exchange, and for legs added beyond the booked trip, every leg is editable.
        /// Otherwise the booked leg's `IsMutable` decides, and an index with no booked leg is not
        /// editable.
        /// </summary>
        public bool CanModifyLeg(int legIndex)
        {
            if (_backupSearchModel == null) return true;
            if (IsExtraExchangeLeg(legIndex)) return true;
            var stepIndex = legIndex;
            if (stepIndex == -1) stepIndex = 0;

            var bookedLeg = _backupSearchModel.Flights.Legs.ElementAtOrDefault(stepIndex);
            return bookedLeg != null && bookedLeg.IsMutable;
        }

        /// <summary>
        /// Uses the same rules as `CanModifyLeg`, but reads the booked leg's `IsDateMutable` flag.
        /// </summary>
        public bool CanModifyLegDate(int legIndex)
        {
            if (_backupSearchModel == null) return true;
            if (IsExtraExchangeLeg(legIndex)) return true;

            var stepIndex = legIndex;
            if (stepIndex == -1)
            {
                stepIndex = 0;
            }
            var bookedLeg = _backupSearchModel.Flights.Legs.ElementAtOrDefault(stepIndex);
            return bookedLeg != null && bookedLeg.IsDateMutable;
        }

        /// <summary>
        /// Returns origin and destination rights separately. A missing booked leg makes both false.
        /// </summary>
        public (bool isOriginMutable, bool isDestinationMutable) CanModifyLegLocations(int legIndex)
        {
            if (_backupSearchModel == null) return (true, true);
            if (IsExtraExchangeLeg(legIndex)) return (true, true);

            var stepIndex = legIndex;
            if (stepIndex == -1)
            {
                stepIndex = 0;
            }
            var bookedLeg = _backupSearchModel.Flights.Legs.ElementAtOrDefault(stepIndex);

            var hasLeg = bookedLeg != null;
            return (hasLeg && bookedLeg.IsOriginMutable, hasLeg && bookedLeg.IsDestinationMutable);
        }

        /// <summary>
        /// A leg is "fixed" when its editable parts still match the booking. Index -1 is not
        /// remapped here, so `ElementAtOrDefault` returns null and the result is false.
        /// </summary>
        public bool IsLegFixed(int legIndex)
        {
            if (_backupSearchModel == null) return false;
            if (IsExtraExchangeLeg(legIndex)) return false;

            var bookedLeg = _backupSearchModel.Flights.Legs.ElementAtOrDefault(legIndex);
            var leg = _searchModel.Flights.Legs.ElementAtOrDefault(legIndex);

            return IsFixedLeg(bookedLeg, leg);
        }

        public void TryOpenMySearchItem(PastSearchItemViewModel pastSearch, BaseNavigationPoint navigationPoint)
        {
            // Clears any previous search or exchange state before loading the past search.
            ResetModel();

            // Multi-city searches go straight to the summary screen. Other trip types go through
            // validation and may open the first screen that needs fixing.
            if (pastSearch.TripType == TripType.MultiCity)
            {
                TryOpenSummarySearchWizard(pastSearch, navigationPoint);
            }
            else
            {
                TryOpenRegularSearchWizard(pastSearch, navigationPoint);
            }
        }

        public bool IsSearchModelValid(Action continueCallback, FlowType flowType)
        {
            // An empty-flight problem either shows its own dialog or is resolved through
            // `continueCallback`, so the caller must not proceed on false.
            if (!PrevalidateEmptyFlights(continueCallback))
            {
                return false;
            }

            var searchModelValidationResult = GetValidator(flowType).ValidateFlights(_searchModel);

            if (searchModelValidationResult == SearchModelValidationResult.Success)
            {
                return true;
            }
            else
            {
                // Passes false so every failing rule is listed in one alert rather than just the
                // first.
                ShowValidationMessage(searchModelValidationResult, false);
                return false;
            }
        }

        /// <summary>
        /// Turns a booked order into the working model and then snapshots it as the booked
        /// reference. The order must have a best itinerary, or `ArgumentNullException` is thrown.
        /// </summary>
        public void SetSearchModelFromOrder(OrderViewModel orderModel, IExchangeEligibilityResult eligibilityResult)
        {
            if (orderModel?.Air?.AirItineraryBest == null)
            {
                throw new ArgumentNullException(nameof(orderModel));
            }

            _eligibilityResult = eligibilityResult;
            // An itinerary marked round trip wins. Otherwise one leg means one-way and any other
            // count means multi-city.
            var tripType = orderModel.Air.AirItineraryBest.IsRoundTrip
                ? TripType.RoundTrip
                : orderModel.Air.AirItineraryBest.Legs.Length == 1 ? TripType.OneWay : TripType.MultiCity;

            _searchModel.Flights.TripType = tripType;
            if (tripType == TripType.RoundTrip)
                SetRtLocationDatesFromOrder(orderModel);
            else
                SetOwMcLocationDatesFromOrder(orderModel);

            _searchModel.SetPassengers(
                (byte)orderModel.Air.AirItineraryBest.Passengers.Count(p => p.IsAdult),
                (byte)orderModel.Air.AirItineraryBest.Passengers.Count(p => p.IsChild),
                (byte)orderModel.Air.AirItineraryBest.Passengers.Count(p => p.IsInfant));

            // The cabin comes from the last sector of the best itinerary.
            var airSectorModel = orderModel.Air.SectorsBest.LastOrDefault();
            _searchModel.SetCabinType(airSectorModel.FlightCabinType);

            // Backup must come before the date reset, so the booked dates survive in the snapshot
            // while only the working copy is cleared.
            BackupSearchModel();
            ResetModifiableInvalidDates();
            // `OrderModel` is assigned last, so it is set only when every earlier step succeeded.
            OrderModel = orderModel;
        }

        /// <summary>
        /// Runs the exchange validator and reports a change whenever the "dates and locations not
        /// changed" flag is absent, even if other flags are set.
        /// </summary>
        public bool IsSearchChanged()
        {
            var validationResult = GetValidator(FlowType.ChangeDates).ValidateFlights(_searchModel);
            return !validationResult.HasFlag(SearchModelValidationResult.ExchangeDatesLocationsNotChanged);
        }

        /// <summary>
        /// Clears editable booked dates that now fall before the earliest allowed departure. The
        /// user then has to pick a new date instead of keeping an unbookable one. Locked dates are
        /// left as booked.
        /// </summary>
        private void ResetModifiableInvalidDates()
        {
            var overallMinCalendarDate = GetOverallMinCalendarDate();
            var legs = _searchModel.Flights.Legs;
            for (var i = 0; i < legs.Count; i++)
            {
                var leg = legs[i];
                if (leg.IsDateMutable && leg.DepartureDate < overallMinCalendarDate)
                {
                    leg.DepartureDate = default;
                }
            }
        }

        private DateTime GetOverallMinCalendarDate()
        {
            // Truncated to midnight so comparisons with calendar days include the whole first day.
            return _ticketingDateProvider.GetEarliestDepartureDate().Date;
        }

        private DateTime GetOverallMaxCalendarDate()
        {
            return _ticketingDateProvider.GetMaxDepartureDate();
        }

        /// <summary>
        /// The lower bound for a leg is the nearest earlier booked leg whose date cannot change, as
        /// long as that date is after the global minimum. Example: booked legs 0 (locked, day D), 1
        /// (editable), 2 (locked). For leg 1 the scan checks leg 0 and returns D. If D were on or
        /// before the global minimum, the scan stops and the global minimum is used.
        /// </summary>
        private DateTime GetMinCalendarDate(int legIndex)
        {
            var overallCalendarMinDate = GetOverallMinCalendarDate();

            if (_backupSearchModel == null)
            {
                return overallCalendarMinDate;
            }

            // If every booked date is editable there are no locked neighbours, so the global
            // bounds apply.
            if (_backupSearchModel.Flights.Legs.All(l => l.IsDateMutable)) return overallCalendarMinDate;

            bool isSingleStepWizard = false;
            // For -1, a one-leg wizard uses global bounds. Otherwise the first booked leg with an
            // editable date is treated as the leg being asked about.
            if (legIndex == -1)
            {
                isSingleStepWizard = _searchModel.Flights.Legs.Count == 1;
                if (isSingleStepWizard) return overallCalendarMinDate;
                legIndex = _backupSearchModel.Flights.Legs.FindIndex(l => l.IsDateMutable);
                if (legIndex == -1) return overallCalendarMinDate;
            }

            // The first leg has no predecessor, so only the global minimum limits it.
            if (legIndex == 0)
            {
                return overallCalendarMinDate;
            }

            for (var i = legIndex - 1; i >= 0; i--)
            {
                var previousLegDate = _backupSearchModel.Flights.Legs.ElementAtOrDefault(i);
                if (previousLegDate == null) continue;
                if (previousLegDate.IsDateMutable) continue;
                // The scan stops at the first locked leg. It does not keep looking past a locked
                // date that is already too early.
                if (previousLegDate.DepartureDate <= overallCalendarMinDate) break;
                return previousLegDate.DepartureDate;
            }

            return overallCalendarMinDate;
        }

        /// <summary>
        /// Mirror of `GetMinCalendarDate`: the upper bound is the nearest later booked leg with a
        /// locked date. In the example above, leg 1 is capped at leg 2's date.
        /// </summary>
        private DateTime GetMaxCalendarDate(int legIndex)
        {
            var overallCalendarMaxDate = GetOverallMaxCalendarDate();

            if (_backupSearchModel == null)
            {
                return overallCalendarMaxDate;
            }

            if (_backupSearchModel.Flights.Legs.All(l => l.IsDateMutable)) return overallCalendarMaxDate;

            bool isSingleStepWizard = false;
            if (legIndex == -1)
            {
                isSingleStepWizard = _searchModel.Flights.Legs.Count == 1;
                if (isSingleStepWizard) return overallCalendarMaxDate;
                legIndex = _backupSearchModel.Flights.Legs.FindIndex(l => l.IsDateMutable);
                if (legIndex == -1) return overallCalendarMaxDate;
            }

            // The last booked leg, or an index beyond it, has no successor, so only the global
            // maximum applies.
            if (legIndex >= _backupSearchModel.Flights.Legs.Count - 1)
            {
                return overallCalendarMaxDate;
            }

            var overallCalendarMinDate = GetOverallMinCalendarDate();
            for (var i = legIndex + 1; i < _backupSearchModel.Flights.Legs.Count; i++)
            {
                var maxCalendarDate = _backupSearchModel.Flights.Legs.ElementAtOrDefault(i);
                if (maxCalendarDate == null) continue;
                if (maxCalendarDate.IsDateMutable) continue;
                // A locked successor dated on or before the global minimum is not a usable cap, so
                // the global maximum is kept.
                if (maxCalendarDate.DepartureDate <= overallCalendarMinDate) break;
                return maxCalendarDate.DepartureDate;
            }

            return overallCalendarMaxDate;
        }

        /// <summary>
        /// Rebuilds a one-way or round-trip search from a past search, validates it, and decides
        /// which screen to open. On failure it aims at the first failing input group.
        /// </summary>
        private void TryOpenRegularSearchWizard(PastSearchItemViewModel pastSearch, BaseNavigationPoint navigationPoint)
        {
            ResetModel();
            _searchModel.Flights.TripType = pastSearch.TripType;

            var tripDatesModel = new TripDatesModel
            {
                TripType = pastSearch.TripType,
                FlexibleDatesOffset = pastSearch.LegSummary?.Any(l => l.DepartureDateOffsetPositive > 0) == true ? 3 : 0,
                DepartureDates = pastSearch.TripType != TripType.RoundTrip
                    ? new[] { pastSearch.DepartureDate }
                    : new[] { pastSearch.DepartureDate, pastSearch.ReturnDate ?? DateTime.MinValue }
            };

            _searchModel.Flights.TripType = pastSearch.TripType;
            _searchModel.Flights.SetOriginDestination(
                GeoLocationModel.Map(pastSearch.DepartureLocation),
                GeoLocationModel.Map(pastSearch.ArrivalLocation));
            SetTripDates(tripDatesModel, _searchModel);
            _searchModel.SetPassengers((byte)pastSearch.ADTCnt, (byte)pastSearch.CHDCnt, (byte)pastSearch.INFCnt);
            _searchModel.SetCabinType(pastSearch.CabinType);
            // Runs full validation, which may fail for past dates. That failure is why stored
            // searches are not always opened as-is.
            var searchResult = GetValidator(FlowType.Regular).ValidateFlights(_searchModel);

            var isValid = searchResult == SearchModelValidationResult.Success;
            // The screen type is replaced only when a masked group fails. Otherwise the caller's
            // view model type stays.
            if (((int)searchResult & LocationsValidationMask) != 0)
            {
                navigationPoint.ViewModelType = typeof(LocationsInputViewModel);
            }
            else if (((int)searchResult & DatesValidationMask) != 0)
            {
                navigationPoint.ViewModelType = typeof(TripDatesInputViewModel);
            }
            else if (((int)searchResult & PassengersValidationMask) != 0)
            {
                navigationPoint.ViewModelType = typeof(PassengersCabinSelectionViewModel);
            }

            if (isValid)
            {
                // Navigates immediately only when everything validated.
                _navigator.NavigateTo(navigationPoint);
            }
            else
            {
                ShowValidationMessage(searchResult, false);
                // Makes sure the target screen receives wizard parameters before the deferred
                // navigation.
                CorrectNavParameterIfWrong(navigationPoint);

                // Navigation waits until the user dismisses the alert. The handler clears itself
                // first so it runs only once.
                AlertClosed = (o, e) =>
                {
                    AlertClosed = null;
                    _navigator.NavigateTo(navigationPoint);
                };
            }
        }

        /// <summary>
        /// Loads each multi-city leg from the past search, with locations, date and flexible window
        /// set per leg index. It then always opens the summary screen, skipping validation. A null
        /// leg summary leaves only passengers and cabin set.
        /// </summary>
        private void TryOpenSummarySearchWizard(
            PastSearchItemViewModel pastSearch, BaseNavigationPoint navigationPoint)
        {
            if (pastSearch == null) return;

            if (pastSearch.LegSummary != null)
            {
                var tripType = pastSearch.TripType;
                _searchModel.Flights.TripType = tripType;

                var flights = pastSearch.LegSummary.ToArray();
                for (var index = 0; index < flights.Length; index++)
                {
                    var flight = flights[index];
                    _searchModel.Flights.SetOriginDestination(
                        GeoLocationModel.Map(flight.DepartureLocation),
                        GeoLocationModel.Map(flight.ArrivalLocation),
                        legIndex: index);

                    var tripDatesModel = new TripDatesModel
                    {
                        TripType = tripType,
                        DepartureDates = new[] { flight.DepartureDate },
                        FlexibleDatesOffset = (flight.DepartureDateOffsetNegative > 0 || flight.DepartureDateOffsetPositive > 0) ? 3 : 0,
                        LegIndex = index
                    };
                    SetTripDates(tripDatesModel, _searchModel);
                }
            }

            _searchModel.SetPassengers((byte)pastSearch.ADTCnt, (byte)pastSearch.CHDCnt, (byte)pastSearch.INFCnt);
            _searchModel.SetCabinType(pastSearch.CabinType);
            // The analytics source is copied over only if the incoming parameters carry one.
            // Otherwise it stays empty.
            var analyticsScreenSource = string.Empty;
            if (navigationPoint?.NavigationParameters is IAnalyticsScreenSourceContainer analyticsParameter)
            {
                analyticsScreenSource = analyticsParameter.AnalyticsScreenSource;
            }
            _navigator.NavigateTo(
                new SingleScreen(
                    typeof(SearchSummaryViewModel),
                    new SearchWizardNavigationParameter
                    {
                        InputFlow = FlowType.Summary,
                        AnalyticsScreenSource = analyticsScreenSource,
                        ResetSearchWizard = false,
                        PastSearchBased = true,
                        PassengersCabinHelperType = PassengersCabinHelperType.SearchWizard,
                    }));
        }

        /// <summary>
        /// Multi-city input, or any input aimed at one leg, touches only that leg and uses only the
        /// first date. Otherwise the trip type is set and the date array is spread across the legs.
        /// </summary>
        private void SetTripDates(TripDatesModel tripDatesModel, SearchModel searchModel)
        {
            if (tripDatesModel.TripType == TripType.MultiCity || tripDatesModel.LegIndex != -1)
            {
                // With `LegIndex` -1 under multi-city, the per-leg setters receive -1 unchanged,
                // and the shown code does not remap it.
                searchModel.Flights.SetFlexibleDates((byte)tripDatesModel.FlexibleDatesOffset, tripDatesModel.LegIndex);
                // An empty date array leaves the leg's date unchanged but still updates its
                // flexible window.
                if (tripDatesModel.DepartureDates.Any())
                {
                    searchModel.Flights.SetDepartureDate(tripDatesModel.DepartureDates[0], tripDatesModel.LegIndex);
                }
            }
            else
            {
                searchModel.Flights.TripType = tripDatesModel.TripType;

                searchModel.Flights.SetFlexibleDates((byte)tripDatesModel.FlexibleDatesOffset);
                searchModel.Flights.SetDepartureDates(tripDatesModel.DepartureDates);
            }
        }

        /// <summary>
        /// The first deposit row with the short-stay label marks the opt-out. Its presence alone
        /// matters.
        /// </summary>
        private DepositEntity GetShortStayWarningDeposit()
        {
            return _depositRepository.FirstOrDefault(d => d.Label == GlobalConstants.DepositLabel.ShortStayWarning);
        }

        private void ShowValidationAlert(string message)
        {
            // Dismissing the OK dialog fires `AlertClosed`, if any, which is how the deferred
            // past-search navigation runs.
            _alertHelper.ShowOkDialog(message, AppStrings.SearchWizard_ValidationAlertTitle, AppStrings.Message_Ok, () =>
            {
                AlertClosed?.Invoke(this, EventArgs.Empty);
            });
        }

        /// <summary>
        /// Parameters that are already wizard parameters are kept. Search-process parameters are
        /// converted, and anything else is replaced by defaults that go back to root on failure and
        /// carry no analytics source.
        /// </summary>
        private void CorrectNavParameterIfWrong(BaseNavigationPoint navigationPoint)
        {
            if (navigationPoint.NavigationParameters is SearchWizardNavigationParameter) return;
            if (navigationPoint.NavigationParameters is ISearchProcessNavigationParameter searchProcessNavigationParameter)
            {
                navigationPoint.NavigationParameters = new SearchWizardNavigationParameter(searchProcessNavigationParameter);
            }
            else
            {
                navigationPoint.NavigationParameters = new SearchWizardNavigationParameter
                {
                    FailedSearchNavigation = FailedSearchNavigation.BackToRoot,
                    AnalyticsScreenSource = GlobalConstants.AnalyticsEvents.source.none.ToString()
                };
            }
        }

        /// <summary>
        /// A leg is empty when it is null, or when origin and destination are both null and its
        /// date is still `DateTime.MinValue`. Having any one of them set makes the leg non-empty.
        /// </summary>
        private static bool IsEmptyLeg(LegSearchModel leg)
        {
            return leg == null
                || (leg.Origin == null
                    && leg.Destination == null
                    && leg.DepartureDate == DateTime.MinValue);
        }

        private static void RemoveEmptyLegs(SearchModel searchModel)
        {
            searchModel.Flights.Legs.RemoveAll(IsEmptyLeg);
        }

        /// <summary>
        /// Returns true when searching can go on now. Example with three legs where one is empty:
        /// the user may choose to fix it, or to start anyway, which shrinks the real model and
        /// calls `continueCallback`. The method returns false in both cases.
        /// </summary>
        private bool PrevalidateEmptyFlights(Action continueCallback)
        {
            // All legs empty is an outright stop with only an OK button.
            if (_searchModel.Flights.Legs.Count > 0 && _searchModel.Flights.Legs.All(IsEmptyLeg))
            {
                _alertHelper.ShowOkDialog(AppStrings.SearchWizard_AllFlightsEmptyAlertMessage,
                        AppStrings.SearchWizard_EmptyFlightTitle,
                    AppStrings.Message_Ok,
                    () =>
                    {
                        AlertClosed?.Invoke(this, EventArgs.Empty);
                    });
                return false;
            }
            else if (_searchModel.Flights.Legs.Count > 1)
            {
                if (_searchModel.Flights.Legs.Any(IsEmptyLeg))
                {
                    var dialogOptions = new List<DialogOption>();
                    var searchModelCopy = SearchModel.Clone(_searchModel);
                    ShrinkAndUpdateTripType(searchModelCopy);
                    dialogOptions.Add(new DialogOption
                    {
                        Title = AppStrings.SearchWizard_WillFixItDialogOption,
                        Kind = DialogOptionKind.Neutral
                    });
                    dialogOptions.Add(new DialogOption
                    {
                        Title = AppStrings.SearchWizard_StartSearchDialogOption,
                        OptionAction = () =>
                        {
                            ShrinkAndUpdateTripType(_searchModel);
                            continueCallback?.Invoke();
                        },
                        Kind = DialogOptionKind.Positive
                    });
                    _alertHelper.ShowOptionsDialog(AppStrings.SearchWizard_EmptyFlightAlertMessage,
                        AppStrings.SearchWizard_EmptyFlightTitle,
                        dialogOptions);
                    return false;
                }
                else
                {
                    // With several legs and none empty, the trip type is still recomputed from the
                    // current legs before validation.
                    _searchModel.UpdateTripType();
                }
            }
            return true;
        }

        /// <summary>
        /// A single leg is never removed, even when empty, so the model always keeps at least one
        /// leg.
        /// </summary>
        private static void ShrinkAndUpdateTripType(SearchModel searchModel)
        {
            if (searchModel.Flights.Legs.Count == 1)
            {
                return;
            }

            RemoveEmptyLegs(searchModel);
            searchModel.UpdateTripType();
        }

        /// <summary>
        /// Collects one line per failing flag, in the order `GetValues` yields them. With
        /// `showSingle` only the first matching message is shown.
        /// </summary>
        private void ShowValidationMessage(SearchModelValidationResult validationResult, bool showSingle = true)
        {
            var allResults = EnumExtensions.GetValues<SearchModelValidationResult>();
            var messageBuilder = new StringBuilder();
            foreach (var result in allResults)
            {
                // `Success` is skipped so it never adds a message.
                if (result == SearchModelValidationResult.Success) continue;

                if (validationResult.HasFlag(result))
                {
                    messageBuilder.AppendLine(result.ValidationMessage());

                    if (showSingle)
                    {
                        break;
                    }
                }
            }
            ShowValidationAlert(messageBuilder.ToString());
        }

        /// <summary>
        /// A new validator is built on each call. The change-dates flow compares against the booked
        /// backup, and every other flow uses the standard rules.
        /// </summary>
        private ISearchModelValidator GetValidator(FlowType flowType = FlowType.Regular)
        {
            switch (flowType)
            {
                case FlowType.ChangeDates:
                    return new ExchangeValidator(_backupSearchModel, _ticketingDateProvider);
                default:
                    return new SearchModelValidator(_ticketingDateProvider);
            }
        }

        /// <summary>
        /// Counts passengers whose default passenger type code maps to the requested type.
        /// </summary>
        private static int GetPaxCount(AirItineraryNativeApiModel offerModel, PassengerType passengerType)
        {
            return offerModel.Passengers.Count(p => p.Person.DefaultPtc.GetPassengerType() == passengerType);
        }

        /// <summary>
        /// Each pair holds the first and last sector of one leg. One pair means one-way and three
        /// or more mean multi-city. Two pairs count as round trip only if leg 0 starts in the metro
        /// where leg 1 ends and leg 0 ends in the metro where leg 1 starts, compared
        /// case-insensitively. Otherwise two pairs are multi-city.
        /// </summary>
        private static TripType DefineTripType(
            (FlightSectorNativeApiModel firstSegment, FlightSectorNativeApiModel lastSegment)[] sectorsPairs)
        {
            if (sectorsPairs.Length == 1)
            {
                return TripType.OneWay;
            }

            if (sectorsPairs.Length >= 3)
            {
                return TripType.MultiCity;
            }

            var isMatchedLocations = string.Equals(
                                    sectorsPairs[0].firstSegment.DepartureLocation.MetroId,
                                    sectorsPairs[1].lastSegment.ArrivalLocation.MetroId,
                                    StringComparison.OrdinalIgnoreCase);

            if (isMatchedLocations)
            {
                var isSecondMatchedLocations = string.Equals(
                                        sectorsPairs[0].lastSegment.ArrivalLocation.MetroId,
                                        sectorsPairs[1].firstSegment.DepartureLocation.MetroId,
                                        StringComparison.OrdinalIgnoreCase);

                if (isSecondMatchedLocations)
                {
                    return TripType.RoundTrip;
                }
            }

            return TripType.MultiCity;
        }

        /// <summary>
        /// A round trip is stored as one route, from leg 0's first departure to its last arrival.
        /// The return date is leg 1's first departure, with time of day removed.
        /// </summary>
        private void SetRtLocationDatesFromOffer((FlightSectorNativeApiModel firstSegment, FlightSectorNativeApiModel lastSegment)[] sectorsPairs)
        {
            _searchModel.Flights.SetOriginDestination(
                GeoLocationModel.Map(sectorsPairs[0].firstSegment.DepartureLocation),
                GeoLocationModel.Map(sectorsPairs[0].lastSegment.ArrivalLocation));

            var tripDatesModel = new TripDatesModel
            {
                TripType = _searchModel.Flights.TripType,
                DepartureDates = new[]
                    {
                        sectorsPairs[0].firstSegment.DepartureDate.Date,
                        sectorsPairs[1].firstSegment.DepartureDate.Date
                    },
                FlexibleDatesOffset = 0,
                LegIndex = -1
            };
            SetTripDates(tripDatesModel, _searchModel);
        }

        /// <summary>
        /// Each leg becomes its own indexed row, running from its first sector's departure to its
        /// last sector's arrival with a fixed, non-flexible date.
        /// </summary>
        private void SetOwMcLocationDatesFromOffer((FlightSectorNativeApiModel firstSegment, FlightSectorNativeApiModel lastSegment)[] sectorsPairs)
        {
            for (var index = 0; index < sectorsPairs.Length; index++)
            {
                var (segmentFrom, segmentTo) = sectorsPairs[index];

                _searchModel.Flights.SetOriginDestination(
                    GeoLocationModel.Map(segmentFrom.DepartureLocation),
                    GeoLocationModel.Map(segmentTo.ArrivalLocation), legIndex: index);

                var tripDatesModel = new TripDatesModel
                {
                    TripType = _searchModel.Flights.TripType,
                    DepartureDates = new[] { segmentFrom.DepartureDate.Date },
                    FlexibleDatesOffset = 0,
                    LegIndex = index
                };
                SetTripDates(tripDatesModel, _searchModel);
            }
        }

        /// <summary>
        /// Builds the round trip from the first order leg, with outbound and return dates from legs
        /// 0 and 1. It then copies the exchange edit rights onto every model leg matching an order
        /// leg.
        /// </summary>
        private void SetRtLocationDatesFromOrder(OrderViewModel orderModel)
        {
            var firstLegVm = orderModel.Air.AirItineraryBest.Legs[0];

            _searchModel.Flights.SetOriginDestination(
                GeoLocationModel.Map(firstLegVm.DepartureLocation),
                GeoLocationModel.Map(firstLegVm.ArrivalLocation));

            var tripDatesModel = new TripDatesModel
            {
                TripType = _searchModel.Flights.TripType,
                DepartureDates = new[]
                    {
                        firstLegVm.DepartureDateBest.Date,
                        orderModel.Air.AirItineraryBest.Legs[1].DepartureDateBest.Date
                    },
                FlexibleDatesOffset = 0,
                LegIndex = -1
            };
            SetTripDates(tripDatesModel, _searchModel);

            for (var i = 0; i < orderModel.Air.AirItineraryBest.Legs.Length; i++)
            {
                SetLegModificationEligibility(_searchModel.Flights.Legs[i], i);
            }
        }

        /// <summary>
        /// Fills each order leg into the matching model leg, then sets that leg's edit rights. The
        /// leg must already exist at that index when eligibility is applied.
        /// </summary>
        private void SetOwMcLocationDatesFromOrder(OrderViewModel orderModel)
        {
            for (var index = 0; index < orderModel.Air.AirItineraryBest.Legs.Length; index++)
            {
                var legVm = orderModel.Air.AirItineraryBest.Legs[index];

                _searchModel.Flights.SetOriginDestination(
                    GeoLocationModel.Map(legVm.DepartureLocation),
                    GeoLocationModel.Map(legVm.ArrivalLocation), legIndex: index);

                var tripDatesModel = new TripDatesModel
                {
                    TripType = _searchModel.Flights.TripType,
                    DepartureDates = new[] { legVm.DepartureDateBest.Date },
                    FlexibleDatesOffset = 0,
                    LegIndex = index
                };
                SetTripDates(tripDatesModel, _searchModel);
                SetLegModificationEligibility(_searchModel.Flights.Legs[index], index);
            }
        }

        /// <summary>
        /// Locks the leg first, then unlocks date, origin or destination only from the matching
        /// eligibility entry. A missing array, a missing entry or an index past the array leaves
        /// the leg fully locked.
        /// </summary>
        private void SetLegModificationEligibility(LegSearchModel leg, int legIndex)
        {
            leg.IsDateMutable = false;
            leg.IsDestinationMutable = false;
            leg.IsOriginMutable = false;

            var pnrEligibilityArray = _eligibilityResult.GetExchangePnrEligibility();
            if (pnrEligibilityArray == null) return;

            if (legIndex >= pnrEligibilityArray.Length)
            {
                return;
            }

            var legPnrEligibility = pnrEligibilityArray[legIndex];
            if (legPnrEligibility == null) return;

            leg.IsDateMutable = legPnrEligibility.Eligible;
            leg.IsOriginMutable = legPnrEligibility.RoutingFromEligible;
            leg.IsDestinationMutable = legPnrEligibility.RoutingToEligible;
        }

        /// <summary>
        /// Null legs are never fixed. When locations are locked, only the date is compared, and
        /// when the date is locked, only the locations are. When both are editable, both must still
        /// match the booking.
        /// </summary>
        private static bool IsFixedLeg(LegSearchModel bookedLeg, LegSearchModel leg)
        {
            if (bookedLeg == null || leg == null) return false;

            if (!bookedLeg.AreLocationsMutable)
            {
                return IsDateFixed(bookedLeg, leg);
            }
            if (!bookedLeg.IsDateMutable)
            {
                return AreLocationsFixed(bookedLeg, leg);
            }
            return IsDateFixed(bookedLeg, leg) && AreLocationsFixed(bookedLeg, leg);
        }

        private static bool IsDateFixed(LegSearchModel bookedLeg, LegSearchModel leg)
        {
            // Compares calendar days only, so a change in time of day alone still counts as fixed.
            return bookedLeg.DepartureDate.Date == leg.DepartureDate.Date;
        }

        private static bool AreLocationsFixed(LegSearchModel bookedLeg, LegSearchModel leg)
        {
            // Both origin and destination must match under `LocationComparer` for the locations to
            // count as unchanged.
            var comparer = new LocationComparer();
            if (!comparer.Equals(bookedLeg.Origin, leg.Origin))
            {
                return false;
            }
            if (!comparer.Equals(bookedLeg.Destination, leg.Destination))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// True only in exchange mode when rerouting is allowed and the index is past the last
        /// booked leg. Such added legs are always fully editable.
        /// </summary>
        private bool IsExtraExchangeLeg(int legIndex)
        {
            if (_backupSearchModel == null) return false;

            return _backupSearchModel.IsReroutingAllowed()
                && legIndex >= _backupSearchModel.Flights.Legs.Count;
        }

        private void ShowDateShiftHint(ShiftDirection shiftDirection)
        {
            // The default direction means no shift happened, so no hint is shown.
            if (shiftDirection == default(ShiftDirection)) return;

            var directionText = shiftDirection == ShiftDirection.Backward
                ? AppStrings.Preceding
                : AppStrings.Following;
            _alertHelper.ShowSnackBar(
                string.Format(AppStrings.Wizard_Validation_DatesWereShifted_MessageText, directionText),
                DateShiftHintDurationMs);
        }

        /// <summary>
        /// Scans from leg 0 upward and returns the earliest editable leg that was actually changed
        /// below the current step, not the nearest one. Outside exchange, or at step 0, there is no
        /// previous step.
        /// </summary>
        public StepIndexResult GetPreviousStepIndex(int currentStepIndex)
        {
            if (_backupSearchModel == null ||
                currentStepIndex == 0)
            {
                return new StepIndexResult(false, -1);
            }

            var legs = _searchModel.Flights.Legs;
            LegSearchModel legToReturn = null;
            for (int i = 0; i < currentStepIndex; i++)
            {
                var leg = legs[i];
                if (leg.IsMutable && !IsLegFixed(i))
                {
                    legToReturn = leg;
                    break;
                }
            }
            bool hasValidStep = legToReturn != null;
            int stepIndex = -1;
            if (hasValidStep)
            {
                stepIndex = legs.IndexOf(legToReturn);
            }
            return new StepIndexResult(hasValidStep, stepIndex);
        }

        public StepIndexResult GetNextStepIndex(int currentStepIndex)
        {
            // Searching starts one past the current step. The caller's copy of the index is
            // unaffected because it is passed by value.
            var stepIndex = ++currentStepIndex;
            var legs = _searchModel.Flights.Legs;
            if (_backupSearchModel == null ||
                stepIndex >= legs.Count)
            {
                return new StepIndexResult(false, -1);
            }

            var bookedLegs = _backupSearchModel.Flights.Legs;
            for (var i = stepIndex; i < legs.Count; i++)
            {
                var leg = legs[i];
                var bookedLeg = bookedLegs.ElementAtOrDefault(i);
                // Calls `IsFixedLeg` directly, so a leg with no booked counterpart (null
                // `bookedLeg`) counts as not fixed. It is offered as a step if it is mutable.
                if (leg.IsMutable && !IsFixedLeg(bookedLeg, leg))
                {
                    return new StepIndexResult(true, i);
                }
            }

            return new StepIndexResult(false, -1);
        }

        /// <summary>
        /// Maps the working model, the order id and the eligibility data into the exchange request.
        /// It needs `SetSearchModelFromOrder` to have run first.
        /// </summary>
        public AirItineraryExchangeSearchStartNativeApiRequest GetExchangeRequest()
        {
            return SearchRequestMapper.GetExchangeRequestModel(
                _searchModel,
                OrderModel.OrderId,
                _eligibilityResult);
        }

        /// <summary>
        /// True only when the waiver is active and both the first and last leg departures fall
        /// between the earliest and latest seasonality dates, inclusive. Middle legs are not
        /// checked.
        /// </summary>
        public bool IsInPenaltyFreePeriod()
        {
            var seasonalityDates = _eligibilityResult.GetSeasonalityDates();
            if (!seasonalityDates.IsWaiverActive)
            {
                return false;
            }

            var legs = _searchModel.Flights.Legs;
            var datesToEvaluate = new[]
            {
                legs.First().DepartureDate,
                legs.Last().DepartureDate,
            };
            var seasonalityStartDate = seasonalityDates.Dates.Min();
            var seasonalityEndDate = seasonalityDates.Dates.Max();
            bool allArePenaltyFree = datesToEvaluate.All(x => x >= seasonalityStartDate && x <= seasonalityEndDate);
            return allArePenaltyFree;
        }

        /// <summary>
        /// Rebuilds the model from an offer. Legs and passengers are required, or
        /// `ArgumentNullException` is thrown. The reset happens after those checks, so a rejected
        /// offer keeps the current model.
        /// </summary>
        public void SetSearchModelFromOffer(AirItineraryNativeApiModel offerModel)
        {
            if (offerModel?.Legs == null)
            {
                throw new ArgumentNullException(nameof(offerModel));
            }

            if (offerModel.Passengers == null)
            {
                throw new ArgumentNullException(nameof(offerModel.Passengers));
            }

            // Each leg is reduced to its first and last sector, which is enough to derive trip
            // type, route and departure date.
            var sectorsPairs = offerModel.Legs.Select(l =>
                (firstSegment: l.Sectors.FirstOrDefault(), lastSegment: l.Sectors.LastOrDefault())).ToArray();

            ResetModel();

            var tripType = DefineTripType(sectorsPairs);
            _searchModel.Flights.TripType = tripType;
            if (tripType == TripType.RoundTrip)
            {
                SetRtLocationDatesFromOffer(sectorsPairs);
            }
            else
            {
                SetOwMcLocationDatesFromOffer(sectorsPairs);
            }

            _searchModel.SetPassengers(
                (byte)GetPaxCount(offerModel, PassengerType.Adult),
                (byte)GetPaxCount(offerModel, PassengerType.Child),
                (byte)GetPaxCount(offerModel, PassengerType.Infant));

            // The cabin is read from the first booking entry of the first passenger.
            var airSectorModel = offerModel.Passengers.FirstOrDefault().BookingInfo
                               .FirstOrDefault();
            _searchModel.SetCabinType(airSectorModel.Cabin);
        }
    }
}
