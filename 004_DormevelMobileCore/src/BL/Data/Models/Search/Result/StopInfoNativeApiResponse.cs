/*
 * An intermediate stop: its location, duration in hours, and arrival and departure times.
 */
using System;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Result
{
	public class StopInfoNativeApiResponse
	{
		public string Location;
		public double DurationHrs;
		public DateTime ArrivalDateTime;
		public DateTime DepartureDateTime;
	}
}
