/*
 * Shifts the departure dates of a multi-leg search's other legs after one leg's date is changed,
 * keeping the gaps between consecutive legs. MutateIfNeeded checks the input, then runs
 * TryMutateForward on the legs after the changed one. Only if that changes nothing does it run
 * TryMutateBackward on the legs before it. Each pass gathers its new dates in a list and writes
 * them through SetShiftedDates once its loop ends.
 */
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dormevel.Mobile.Core.BL.SearchFlights.Validation
{
    sealed class AirTripDatesMutator
    {
        private readonly ITicketingDateProvider _ticketingDateProvider;

        /// <summary>
        /// Gap used instead of the real gap between two legs when the neighbouring date is unset or
        /// the stored dates are out of order.
        /// </summary>
        private TimeSpan _someDefaultDummySpan = TimeSpan.FromDays(3);

        public AirTripDatesMutator(ITicketingDateProvider ticketingDateProvider)
        {
            _ticketingDateProvider = ticketingDateProvider;
        }

        /// <summary>
        /// Returns the direction dates were shifted in. Returns Undefined when nothing changed,
        /// tripDates is null, LegIndex falls outside the leg list, or there are fewer than two
        /// legs.
        /// </summary>
        public ShiftDirection MutateIfNeeded(SearchModel model, TripDatesModel tripDates)
        {
            if (tripDates == null || tripDates.LegIndex == -1)
            {
                return ShiftDirection.Undefined;
            }

            if (model?.Flights?.Legs == null)
            {
                return ShiftDirection.Undefined;
            }

            var legsCount = model.Flights.Legs.Count;

            if (legsCount <= 1 || tripDates.LegIndex < 0 || tripDates.LegIndex >= legsCount)
            {
                return ShiftDirection.Undefined;
            }

            if (TryMutateForward(model, tripDates))
            {
                return ShiftDirection.Forward;
            }

            if (TryMutateBackward(model, tripDates))
            {
                return ShiftDirection.Backward;
            }

            return ShiftDirection.Undefined;
        }

        private bool TryMutateForward(SearchModel model, TripDatesModel tripDates)
        {
            if (tripDates.LegIndex >= model.Flights.Legs.Count - 1)
            {
                return false;
            }

            // The changed leg's new date; DepartureDates must hold at least one entry. Each
            // accepted shifted date becomes the base for the next leg.
            var dateToSet = tripDates.DepartureDates[0];
            var isMutated = false;
            var mutations = new List<(int index, DateTime value)>();
            for (int i = tripDates.LegIndex; i < model.Flights.Legs.Count - 1; i++)
            {
                var leg = model.Flights.Legs[i + 1];

                // A missing leg or unset date is neither changed nor collected, so the leg after
                // it falls back to _someDefaultDummySpan.
                if (leg == null || leg.DepartureDate == default(DateTime))
                {
                    continue;
                }

                // An immutable leg ends the pass. Before any shift, a next leg already later than
                // the new date also ends it: moving leg 0 from the 3rd to the 4th leaves a leg on
                // the 10th alone. After the first shift, every following mutable leg moves.
                if (!leg.IsDateMutable || (!isMutated && dateToSet <= leg.DepartureDate))
                {
                    break;
                }

                var prevLeg = model.Flights.Legs[i];

                TimeSpan dateDiff;
                if (prevLeg != null && prevLeg.DepartureDate != default(DateTime))
                {
                    dateDiff = leg.DepartureDate - prevLeg.DepartureDate;
                }
                else
                {
                    dateDiff = _someDefaultDummySpan;
                }

                if (dateDiff < TimeSpan.Zero)
                {
                    dateDiff = _someDefaultDummySpan;
                    App.IoCContainer.Resolve<ILogger>()
                        .Error(nameof(TryMutateForward), $"Next leg date earlier than previous leg date");
                }

                // Example: with stored dates on the 1st, 5th and 8th and leg 0 moved to the 7th,
                // leg 1 becomes the 7th plus 4 days (the 11th), then leg 2 the 11th plus 3 days
                // (the 14th).
                var date = dateToSet.Add(dateDiff);

                // A date past the maximum is written as default. dateToSet stays on the last
                // accepted date, so the next leg is measured from that date.
                if (date > _ticketingDateProvider.GetMaxDepartureDate())
                {
                    date = default;
                }
                else
                {
                    dateToSet = date;
                }

                mutations.Add((i + 1, date));
                isMutated = true;
            }

            SetShiftedDates(model, mutations);
            return isMutated;
        }

        private bool TryMutateBackward(SearchModel model, TripDatesModel tripDates)
        {
            if (tripDates.LegIndex == 0)
            {
                return false;
            }

            var dateToSet = tripDates.DepartureDates[0];
            var isMutated = false;
            var mutations = new List<(int index, DateTime value)>();
            for (int i = tripDates.LegIndex; i >= 1; i--)
            {
                var leg = model.Flights.Legs[i - 1];

                if (leg == null || leg.DepartureDate == default(DateTime))
                {
                    continue;
                }

                // Mirror of the forward rule: before any shift, an earlier leg already on or
                // before the new date stops the pass.
                if (!leg.IsDateMutable || (!isMutated && dateToSet >= leg.DepartureDate))
                {
                    break;
                }

                var curLeg = model.Flights.Legs[i];

                TimeSpan dateDiff;
                if (curLeg != null && curLeg.DepartureDate != default(DateTime))
                {
                    dateDiff = curLeg.DepartureDate - leg.DepartureDate;
                }
                else
                {
                    dateDiff = _someDefaultDummySpan;
                }

                if (dateDiff < TimeSpan.Zero)
                {
                    dateDiff = _someDefaultDummySpan;
                    App.IoCContainer.Resolve<ILogger>()
                        .Error(nameof(TryMutateBackward), $"Previous leg date later than current leg date");
                }

                var date = dateToSet.Add(-dateDiff);

                // Compared with the date part of the earliest departure, so any time on that day
                // is kept; an earlier date is written as default.
                if (date < _ticketingDateProvider.GetEarliestDepartureDate().Date)
                {
                    date = default;
                }
                else
                {
                    dateToSet = date;
                }

                mutations.Add((i - 1, date));
                isMutated = true;
            }

            SetShiftedDates(model, mutations);
            return isMutated;
        }

        private static void SetShiftedDates(SearchModel model, List<(int index, DateTime value)> mutations)
        {
            if (mutations.Any())
            {
                foreach (var (index, value) in mutations)
                {
                    model.Flights.Legs[index].DepartureDate = value;
                }
            }
        }
    }
}
