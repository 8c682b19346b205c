/*
 * Per-sector booking data of a passenger: fare basis, cabin and baggage allowance.
 */
namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Result
{
	public class AirPassengerSectorNativeApiResponse
	{
		public string FareBasis;
		public int Cabin;
		public int BaggageAllowType;
		public int BaggageAllowUnits;
	}
}
