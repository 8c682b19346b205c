/*
 * A plain holder of settable fields for a test push notification: user, notification type, route,
 * dates, itinerary and location identifiers, price and URI. It contains no logic.
 */
using System;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.Diagnostic
{
	public sealed class TestPushModel
	{
		public string UserId { get; set; }
		public int NotificationType { get; set; }
		public string Route { get; set; }
		public string Dates { get; set; }
		public string ItinerarySignature { get; set; }
		public string Key { get; set; }
		public string DepartureLocationID { get; set; }
		public string ArrivalLocationID { get; set; }
		public int Price { get; set; }
		public string Uri { get; set; }
	}
}
