/*
 * One flight sector: endpoints, departure and arrival times, carriers, flight number, aircraft,
 * terminals, duration, intermediate stops and amenities. NumStops is a property, which
 * INumStopsContained needs; the other members are public fields.
 */
using BRIRIBEX.Web.Models.Amenities;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Dormevel.Mobile.Core.BL.Data.Enums;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Result
{
	public class FlightSectorNativeApiResponse: INumStopsContained
	{
		public int Id;
		public string DepartureLocation;
		public string ArrivalLocation;
		public DateTime DepartureDateTime;
		public DateTime ArrivalDateTime;
		public string MarketingCarrierId;
		public string OperatingCarrierId;
		public int MarketingFlightNumber;
		public string AircraftType;
		public string DepartureTerminal;
		public string ArrivalTerminal;
		public bool ChangeOfGauge;
		public double FlightDurationHrs;
		public IList<StopInfoNativeApiResponse> IntermediateStops;
		public AmenitiesNativeApiResponse Amenities;

		public int NumStops { get; set; }
	}
}
