/*
 * Per-leg part of an itinerary header: signature, fare owner ID and checked baggage details.
 */
using System.Xml.Serialization;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Offer
{
	public class AirItineraryLegHeaderNativeApiModel
	{
		public string Signature { get; set; }
		public string FareOwnerId { get; set; }

		public BaggageInfoNativeApiModel CheckedBaggage { get; set; }
	}
}
