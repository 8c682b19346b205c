/*
 * Holds one leg of a search itinerary: its endpoints, times, duration, carrier and stop count. It
 * also provides display strings built from these. Each string is built on first read, either with
 * ??= style assignment or a null check, and then cached. Later changes to the underlying times,
 * carrier or stop count do not update a string that has already been read.
 */
using System;
using Dormevel.Mobile.Core.BL.Data.Extensions;
using Dormevel.Mobile.Core.Utils.Extentions;
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Result
{
	public class SearchItineraryLeg
	{
		public long Id { get; set; }

		public string UserId { get; set; }

		public long AirRecommendationId { get; set; }

		public string DepartureLocationId { get; set; } = string.Empty;

		public string ArrivalLocationId { get; set; } = string.Empty;

		public int NumberOfStops { get; set; }

		public DateTime DepartureDateTime { get; set; }

		public DateTime ArrivalDateTime { get; set; }

		public double TravelDurationHours { get; set; }

		public string PrimaryCarrierId { get; set; } = string.Empty;

		public bool HasAirportChange { get; set; }

		public bool HasOvernightRequired { get; set; }

		private string _departureTime, _departureTimePeriod, _arrivalTimePeriod, _arrivalTime, _nextDayFormattedText, _airilineLogoImageName, _travelDurationHoursFormattedText, _departureAltDate, _arrivalAltDate, _numberOfStopsFormattedText;

		/// <summary>
		/// Caches on first read, so changing DepartureDateTime afterwards does not change this
		/// text.
		/// </summary>
		public string DepartureTimeFormattedText => _departureTime ?? (_departureTime = DepartureDateTime.LocalizedTime(false));

		public string DepartureTimePeriod => _departureTimePeriod ?? (_departureTimePeriod = DepartureDateTime.GetTimePeriodBySettings());

		public string ArrivalTimePeriod => _arrivalTimePeriod ?? (_arrivalTimePeriod = ArrivalDateTime.GetTimePeriodBySettings());

		public string ArrivalTimeFormattedText => _arrivalTime ?? (_arrivalTime = ArrivalDateTime.LocalizedTime(false));

		public string NextDayFormattedText
		{
			get
			{
				if (_nextDayFormattedText == null)
				{
					// Calendar-day difference from departure to arrival. A same-day arrival or an
					// unset date gives empty text, and a next-day arrival gives "+1".
					_nextDayFormattedText = Extensions.GetNextDayArrivalText(ArrivalDateTime, DepartureDateTime);
				}

				return _nextDayFormattedText;
			}
		}

		public string AirilineLogoImageName
		{
			get
			{
				if (_airilineLogoImageName == null)
				{
					// The logo name prefixes the carrier id with "c", so carrier "AB" gives "cAB".
					// An empty id gives an empty name.
					_airilineLogoImageName = string.IsNullOrEmpty(PrimaryCarrierId)
						? string.Empty
						: $"c{PrimaryCarrierId}";
				}

				return _airilineLogoImageName;
			}
		}

		public string TravelDurationHoursFormattedText
		{
			get
			{
				if (_travelDurationHoursFormattedText == null)
				{
					_travelDurationHoursFormattedText = TravelDurationHours.ToSimpleRelativeNotation();
				}

				return _travelDurationHoursFormattedText;
			}
		}

		public string DepartureAltDate
		{
			get
			{
				if (_departureAltDate == null)
				{
					_departureAltDate = DepartureDateTime.FormattedDate(true);
				}

				return _departureAltDate;
			}
		}

		public string ArrivalAltDate
		{
			get
			{
				if (_arrivalAltDate == null)
				{
					_arrivalAltDate = ArrivalDateTime.FormattedDate(true);
				}

				return _arrivalAltDate;
			}
		}

		/// <summary>
		/// Uses the shared stop-count wording, for example the singular template when the leg has
		/// one stop.
		/// </summary>
		public string NumberOfStopsFormattedText => _numberOfStopsFormattedText ?? (_numberOfStopsFormattedText = Extensions.GetStopsCountTitle(NumberOfStops));
	}
}
