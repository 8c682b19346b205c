/*
 * Builds the display state for one itinerary card in the full search results. Callers fill the
 * internal fields first (passenger price, total amount, waiver flag, value tag, itinerary type
 * flag) and then call InitProperties. InitProperties asks the subclass for the header, legs,
 * amenities and highlights through abstract hooks, then works out the total duration and the price
 * strings from that state. Subclasses can use HeaderByTagAndItnyType to pick a header style.
 * InitPenalty is a separate step that reads only Penalty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.ExtraDetails;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.ExtraDetails.Highlights;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Result;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils.Extentions;
using Newtonsoft.Json;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult
{
	public abstract class BaseItineraryViewModel : IItineraryViewModel
	{
		public string Id { get; internal set; }

		public string Signature { get; set; }

		public bool IsFavorite { get; set; }

		public bool FavoriteButtonVisible { get; internal set; }

		public bool IsAlternativeDate { get; internal set; }

		public string Title { get; protected set; }

		public bool HasHighlights { get; private set; }

		public List<HighlightViewModel> Highlights { get; protected set; }

		public LegAmenitiesViewModel Amenities { get; protected set; }

		public List<ItineraryLegViewModel> Legs { get; protected set; }

		public string HeaderColor { get; protected set; }
		public string TitleTextColor { get; protected set; }

		/// <summary>
		/// Reads the internal WaiverApplicable field, so it reflects the waiver only once that
		/// field is set. Alternative-date itineraries never show the check mark.
		/// </summary>
		public bool CheckMarkVisible => !IsAlternativeDate && WaiverApplicable;

		public string PriceFormatted { get; protected set; }
		public string TotalPriceFormatted { get; protected set; }

		public bool ShowTotalPrice { get; internal set; }

		public bool IsBestTotalPrice { get; internal set; }

		/// <summary>
		/// The best-total resource is lowercased and then passed through ToFirstCharUpper.
		/// Otherwise the plain Total resource is used unchanged.
		/// </summary>
		public string TotalText => IsBestTotalPrice
			? AppStrings.BestTotal.ToLower().ToFirstCharUpper()
			: AppStrings.Total;

		private bool HasTag => ValueTag != null;

		public bool ShowPenalty { get; internal set; }

		public PriceModel Penalty { get; internal set; }

		public string PenaltyTopLineText { get; protected set; }

		public string PenaltyBottomLineText { get; protected set; }

		private const string _greenColor = "#6FBD1A";

		public const string AlterantiveItnyBackground = "#FFF8E3";

		public ItineraryTagKeyNativeApiModel ItineraryType { get; internal set; }

		public bool IsDefaultHeader => !HasTag && !HasItnyType;

		internal int Value;
		internal int PaxCount;
		internal PriceModel PassengerPrice;
		internal decimal TotalPriceAmount;
		internal double TravelDurationHrsTotal;
		internal int GroupId;
		internal bool WaiverApplicable;
		internal List<ItineraryLegViewModel> LegsData;
		internal ValueTag ValueTag;
		internal bool HasItnyType;


		/// <summary>
		/// The order matters. Legs must be assigned before the duration sum reads it, and a null
		/// list from GetLegs makes that Sum throw. Both price formatters read PassengerPrice,
		/// ShowTotalPrice and TotalPriceAmount, so those must be set before this call.
		/// </summary>
		internal void InitProperties()
		{
			SetupHeaderColorAndTitle();
			Legs = GetLegs();
			Amenities = GetAmenities();
			Highlights = GetHighlights();
			HasHighlights = Highlights != null && Highlights.Count > 0;
			// Adds up the legs' hours: for example, legs of 2.5 and 3.0 hours give 5.5.
			TravelDurationHrsTotal = Legs.Sum(a => a.TravelDurationHours);
			FormatPassengerPrice();
			FormatTotalPrice();
		}

		protected abstract void SetupHeaderColorAndTitle();

		protected abstract List<ItineraryLegViewModel> GetLegs();

		protected abstract LegAmenitiesViewModel GetAmenities();

		protected abstract List<HighlightViewModel> GetHighlights();

		protected virtual void FormatPassengerPrice()
		{
			// A zero or negative amount gives an empty string instead of a formatted zero.
			// PassengerPrice is dereferenced, so it must not be null.
			PriceFormatted = PassengerPrice.AmountValue > decimal.Zero
				? PassengerPrice.AmountValue.ToMoneyString(PassengerPrice.Currency, true, true)
				: string.Empty;
		}

		protected void FormatTotalPrice()
		{
			// Uses the passenger price's currency. The result stays blank unless ShowTotalPrice is
			// set and the amount is positive.
			TotalPriceFormatted = ShowTotalPrice && TotalPriceAmount > decimal.Zero
				? TotalPriceAmount.ToMoneyString(PassengerPrice.Currency, true, true)
				: string.Empty;
		}

		/// <summary>
		/// Picks the header by priority. A waiver wins outright. If there is both a tag and an
		/// itinerary type, the lower title weight wins, and equal weights go to the type. Otherwise
		/// whichever one exists is used. For example, a tag weight of 2 against a type weight of 5
		/// picks the tag header. Returns false only when nothing applies, after setting gray text
		/// on a transparent header.
		/// </summary>
		protected bool HeaderByTagAndItnyType()
		{
			if (WaiverApplicable)
			{
				HeaderColor = GlobalConstants.Color.Transparent;
				TitleTextColor = GlobalConstants.Color.ConfidenceGreenBorder;
				Title = $"BOOK WITH CONFIDENCE";

				return true;
			}

			if (HasTag && HasItnyType)
			{
				if (ValueTag.Tag.GetTitleWeight() < ItineraryType.GetTitleWeight())
				{
					SetupHeaderByTag();
					return true;
				}

				SetupHeaderByItnyType();
				return true;
			}

			if (HasTag)
			{
				SetupHeaderByTag();
				return true;
			}

			if (HasItnyType)
			{
				SetupHeaderByItnyType();
				return true;
			}

			TitleTextColor = GlobalConstants.Color.DarkGrayText;
			HeaderColor = GlobalConstants.Color.Transparent;
			return false;
		}

		protected void SetupHeaderByTag()
		{
			HeaderColor = "#FA6C7D";
			TitleTextColor = GlobalConstants.Color.White;
			// A tag without a number puts empty text into the tag's title template. The formatted
			// title is then uppercased.
			string value = ValueTag.Value.HasValue ? ValueTag.Value.Value.ToString() : string.Empty;
			Title = HasTag ? string.Format(ValueTag.Tag.GetTitleByTag(), value).ToUpper() : string.Empty;
		}

		protected void SetupHeaderByItnyType()
		{
			HeaderColor = GlobalConstants.Color.GreenPredictionChart;
			TitleTextColor = GlobalConstants.Color.White;
			Title = ItineraryType.GetTitleByTag().ToUpper();
		}

		internal void InitPenalty()
		{
			// The penalty lines appear only when a penalty exists and its amount is exactly zero.
			// In every other case, including a null Penalty, both lines are cleared.
			ShowPenalty = Penalty != null && Penalty.AmountValue == decimal.Zero;
			if (!ShowPenalty)
			{
				PenaltyTopLineText = string.Empty;
				PenaltyBottomLineText = string.Empty;

				return;
			}

			PenaltyTopLineText = Penalty.AmountValue.ToMoneyString(Penalty.Currency, true, true);
			PenaltyBottomLineText = AppStrings.Price_breakdown_penalty_column;
		}

		public override string ToString()
		{
			// Json.NET writes out the public properties, including computed ones such as TotalText
			// and CheckMarkVisible.
			return JsonConvert.SerializeObject(this);
		}
	}
}
