/*
 * One itinerary leg: its sector numbers, primary carrier and sector index, total duration in
 * hours, and layover type.
 */
using System.Collections.Generic;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Result
{
	public class LegNativeApiResponse
	{
		public IList<int> Sectors;
		public string PrimaryCarrierId;
		public double LegDurationHrs;
		public int PrimarySectorIndex;
		public LayoverTypeNativeApiModel LayoverType;
	}
}
