/*
 * Adds a route title built from two location IDs. It also adds a rules label that names the fare
 * owner carrier when one is set and falls back to the plain label otherwise.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Entities.Order
{
	public class TripBaggageInfo : BaggageInfo
	{
		internal string DepartureLocationId;

		internal string ArrivalLocationId;

		public string RouteTitle => DepartureLocationId + " - " + ArrivalLocationId;

		public override string LinkLabel
		{
			get
			{
				if (string.IsNullOrEmpty(FareOwnerCarrierID))
				{
					return "Rules";
				}
				return "Rules (" + FareOwnerCarrierID + ")";
			}
		}
	}
}
