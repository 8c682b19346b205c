/*
 * Turns baggage allowance fields into display strings for an order screen. Each text property is
 * computed on its first read and then cached in a private field. The internal fields must
 * therefore be set before any text is read, and later changes to them are not reflected. A cached
 * empty string is also kept, because the cache only checks for null.
 */
using Dormevel.Mobile.Core.AL.Settings.Enums;
using Dormevel.Mobile.Core.BL.Data.Models.FlightAmenities;
using Dormevel.Mobile.Core.BL.Data.Models.Multiculture;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils.Converters;
using Dormevel.Mobile.Core.Utils.Formatters;

namespace Dormevel.Mobile.Core.AL.ViewModels.Entities.Order
{
	public class BaggageInfo
	{
		internal string FareOwnerCarrierID;

		internal int PassengerCount;

		internal int Units;

		internal string UnitsType;

		internal BaggageAllowanceType BaggageAllowTypeValue;

		public bool IsBaggageInfoAvailable;

		public bool IsPaidBaggageInfoAvailable;

		public string BaggageInfoLink;

		private string _baggageAmountText;

		private string _freeBaggage;

		private string _perPerson;

		public bool IsLinkAvailable => !string.IsNullOrEmpty(BaggageInfoLink);

		public virtual string LinkLabel => "Rules";

		/// <summary>
		/// Computed once through GetBaggageAmntText and then returned from the cache.
		/// </summary>
		public string BaggageAmountText => _baggageAmountText ?? (_baggageAmountText = GetBaggageAmntText());

		public string FreeBaggage
		{
			get
			{
				string text = _freeBaggage;
				if (text != null)
				{
					return text;
				}
				if (IsBaggageInfoAvailable)
				{
					// One passenger or fewer, including zero, gets only the title. Two or more get
					// the title plus the per-person suffix after a space. Without baggage info,
					// the title still shows when a rules link exists.
					_freeBaggage = ((PassengerCount <= 1) ? AppStrings.TripDetails_BaggageInfo_Title : (AppStrings.TripDetails_BaggageInfo_Title + " " + AppStrings.BaggageInfo_Per_Person));
				}
				else if (IsLinkAvailable)
				{
					_freeBaggage = AppStrings.TripDetails_BaggageInfo_Title;
				}
				else
				{
					_freeBaggage = string.Empty;
				}
				return _freeBaggage;
			}
		}

		public string PerPerson
		{
			get
			{
				string text = _perPerson;
				if (text != null)
				{
					return text;
				}
				// Both conditions are needed: a PassengerCount of 2 gives the per-person label,
				// while 1 gives an empty string.
				if (IsBaggageInfoAvailable && PassengerCount > 1)
				{
					_perPerson = AppStrings.BaggageInfo_Per_Person;
				}
				else
				{
					_perPerson = string.Empty;
				}
				return _perPerson;
			}
		}

		private string GetBaggageAmntText()
		{
			if (!IsBaggageInfoAvailable)
			{
				return AppStrings.No_info_text;
			}
			// Non-weight allowances join units and type with no space, so Units 2 and UnitsType
			// "PC" give "2PC". Weight allowances treat Units as kilograms and pass them through
			// MeasurementsConverter.ToUserWeight before formatting.
			if (BaggageAllowTypeValue != BaggageAllowanceType.Weight)
			{
				return $"{Units}{UnitsType}";
			}
			WeightModel weight = new WeightModel
			{
				AmountValue = Units,
				WeightUnits = Weight.kg
			};
			return MeasurementsFormatter.FormatWeight(MeasurementsConverter.ToUserWeight(weight));
		}
	}
}
