/*
 * Groups per-route baggage entries and supplies the section heading in uppercase. A per-person
 * note is added for more than one passenger, and the heading is empty when the list is null or
 * empty. Unlike BaggageInfo, the heading is recomputed on every read.
 */
using System.Collections.Generic;
using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.AL.ViewModels.Entities.Order
{
	public class TripBaggageModel
	{
		internal int PassengerCount;

		public List<TripBaggageInfo> BaggageInfo;

		public string FreeBaggage
		{
			get
			{
				if (BaggageInfo != null && BaggageInfo.Count > 0)
				{
					if (PassengerCount <= 1)
					{
						return AppStrings.TripDetails_BaggageInfo_Title.ToUpperInvariant();
					}
					return AppStrings.TripDetails_BaggageInfo_Title.ToUpperInvariant() + " (per person)";
				}
				return string.Empty;
			}
		}
	}
}
