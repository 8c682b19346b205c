/*
 * Builds the display model for one flight sector row of the offer details: the constructor stores
 * the leg, sector, booking info and extras, decides whether a separate operating carrier applies,
 * then fills every display property once from those inputs. Titles, times, airport tooltips,
 * distance, stops, amenities and layovers are all computed up front, so later changes to the
 * source models are not reflected. Layovers come from this sector and the next sector of the same
 * leg, and a layover that is not normal switches the line and container colors. The highlight and
 * layover handlers report taps to the shared analytics instance, and the highlight handler also
 * opens a dialog.
 */
using Dormevel.Mobile.Core.AL.Settings.Enums;
using Dormevel.Mobile.Core.AL.ViewModels.Dialogs.OfferDetails.Highlights;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.Analytics;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.ExtraDetails;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.ExtraDetails.Highlights;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.ExtraDetails.Layovers;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.AL.ViewModels.Tooltips.Common;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Extensions;
using Dormevel.Mobile.Core.BL.Data.Models.Multiculture;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Result;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils.Converters;
using Dormevel.Mobile.Core.Utils.Extentions;
using Dormevel.Mobile.Core.Utils.Formatters;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.Details
{
	public class SectorDetailsViewModel : BaseViewModel, IOfferDetailsRow
	{
		private const string _commaDiveder = ", ";
		private FlowType _flowType;
		private GlobalConstants.AnalyticsEvents.ItineraryDetailsType _screen;
		private AirFlightLegNativeApiModel _legDTO;
		private FlightSectorNativeApiModel _sectorDTO;
		private AirPassengerSectorNativeApiModel _bookingInfo;
		/// <summary>
		/// Zero-based position of this sector within the leg; FillPropValues uses it to find the
		/// next sector when extracting layovers.
		/// </summary>
		private readonly int _sectorIndex;
		private DetailsExtraParameters _extras;
		/// <summary>
		/// Set only by InitCarrierType, which must run before GetCarrierName reads it.
		/// </summary>
		private bool _isOperatingCarrier;

		private OfferDetailsAnalytics AnalyticTracker => OfferDetailsAnalytics.Instance;

		public OfferDetailsRowType RowType
		{
			get
			{
				return OfferDetailsRowType.Sector;
			}
		}

		/// <summary>
		/// A sector is a leaf row: it reports zero child rows and a null row array.
		/// </summary>
		public int RowCount => 0;

		public IOfferDetailsRow[] Rows => null;

		/// <summary>
		/// Read straight from the sector model, so every member that uses it needs a non-null
		/// sector.
		/// </summary>
		public AircraftTransportType TransportType => _sectorDTO.TransportType;

		public string CabinTypeTitle
		{
			get;
			private set;
		}

		public string FareBasisTitle
		{
			get;
			private set;
		}

		public bool HasHighlights
		{
			get
			{
				return Highlights != null && Highlights.Count > 0;
			}
		}

		public List<HighlightViewModel> Highlights
		{
			get;
			private set;
		}

		/// <summary>
		/// The divider between cabin and fare basis is shown only when a fare basis exists; both
		/// null and empty hide it.
		/// </summary>
		public bool ShowCabinFareBasisDivider
		{
			get
			{
				return !string.IsNullOrEmpty(FareBasisTitle);
			}
		}

		public string AircraftTypeTitle
		{
			get;
			private set;
		}

		public string CarrierId => _sectorDTO.MarketingCarrierId;

		public string FlightLogoImage
		{
			get;
			private set;
		}

		public string FlightNumber
		{
			get;
			private set;
		}

		public string CarrierNameShortTitle
		{
			get;
			private set;
		}

		public string DepartureLocationID
		{
			get;
			private set;
		}

		public TextLinesToolTipViewModel DepartureLocationInfo
		{
			get;
			private set;
		}

		public TextLinesToolTipViewModel ArrivalLocationInfo
		{
			get;
			private set;
		}

		internal DateTime DepartureDate => _sectorDTO.DepartureDate;

		public string DepartureTimeTitle
		{
			get;
			private set;
		}

		public string DepartureDayTitle
		{
			get;
			private set;
		}

		public string ArrivalLocationID
		{
			get;
			private set;
		}

		internal DateTime ArrivalDate => _sectorDTO.ArrivalDate;

		public string ArrivalTimeTitle
		{
			get;
			private set;
		}

		public string ArrivalDayTitle
		{
			get;
			private set;
		}

		/// <summary>
		/// True exactly when GetNextDayArrivalText returned non-empty text for this sector's dates.
		/// </summary>
		public bool IsArrivalDayShift
		{
			get
			{
				return !string.IsNullOrEmpty(ArrivalDaysShiftText);
			}
		}

		public string ArrivalDaysShiftText
		{
			get;
			private set;
		}

		public StopInfoViewModel Stops
		{
			get;
			private set;
		}

		public string FlightDurationTitle
		{
			get;
			private set;
		}

		public string FlightDistanceTitle
		{
			get;
			private set;
		}

		public OfferAmenitiesViewModel Amenities
		{
			get;
			private set;
		}

		public List<LayoverViewModel> Layovers
		{
			get;
			private set;
		}

		/// <summary>
		/// The last sector never reports layovers, even when the extracted list is not empty.
		/// </summary>
		public bool HasLayovers
		{
			get
			{
				return !IsLast && Layovers != null && Layovers.Count != 0;
			}
		}

		/// <summary>
		/// Any layover whose type is not Normal counts, and it is only checked when HasLayovers is
		/// true.
		/// </summary>
		public bool HasNegativeLayover
		{
			get
			{
				if (HasLayovers)
				{
					return Layovers.Any((LayoverViewModel x) => x.LayoverType != SectorLayover.Normal);
				}
				return false;
			}
		}

		public string LineColor
		{
			get;
			private set;
		}

		public string MiddleContainerColor
		{
			get;
			private set;
		}

		public bool IsFirst
		{
			get;
			private set;
		}

		public bool IsLast
		{
			get;
			private set;
		}

		/// <summary>
		/// IsFirst and IsLast come from the zero-based index; with sectorsAmount 3, index 0 is
		/// first and index 2 is last. InitCarrierType runs before FillPropValues because the
		/// carrier name depends on its flag.
		/// </summary>
		public SectorDetailsViewModel(AirFlightLegNativeApiModel legDTO, FlightSectorNativeApiModel sectorDTO, AirPassengerSectorNativeApiModel bookinfInfo, DetailsExtraParameters extras, int sectorIndex, int sectorsAmount, FlowType flowType, GlobalConstants.AnalyticsEvents.ItineraryDetailsType screen)
		{
			_flowType = flowType;
			_screen = screen;
			_legDTO = legDTO;
			_sectorDTO = sectorDTO;
			_bookingInfo = bookinfInfo;
			_sectorIndex = sectorIndex;
			_extras = extras;
			IsFirst = (sectorIndex == 0);
			IsLast = (sectorIndex == sectorsAmount - 1);
			InitCarrierType();
			FillPropValues();
		}

		/// <summary>
		/// Navigation and analytics happen only when at least one highlight exists; the dialog gets
		/// the highlight types together with the raw sector.
		/// </summary>
		public void OnHighlightsSelected()
		{
			List<Highlight> list = Highlights.Select((HighlightViewModel h) => h.HighlightType).ToList();
			if (list != null && list.Count != 0)
			{
				Navigator.NavigateTo(new DialogNavigationPoint(new HighlightsInfoViewModel(list, _sectorDTO)));
				AnalyticTracker.OnHighlightsSelected(list, _flowType, _screen);
			}
		}

		/// <summary>
		/// Reports the current layover list as it is, including when HasLayovers is false.
		/// </summary>
		public void OnLayoverSelected()
		{
			AnalyticTracker.OnLayoverTapped(Layovers, _flowType, _screen);
		}

		private void FillPropValues()
		{
			CabinTypeTitle = _bookingInfo.Cabin.GetCabinTypeTitle();
			FareBasisTitle = _bookingInfo.FareBasis;
			Highlights = HighlightsHelper.GetHighlights(_sectorDTO.Amenities);
			AircraftTypeTitle = GetAircraftTypeTitle();
			// The logo image name is the letter c followed by the marketing carrier id.
			FlightLogoImage = "c" + CarrierId;
			// The flight number joins the marketing carrier id and the marketing flight number
			// with no separator; id AB and number 123 give AB123.
			FlightNumber = _sectorDTO.MarketingCarrierId + _sectorDTO.MarketingFlightNumber;
			CarrierNameShortTitle = GetCarrierName();
			DepartureLocationID = _sectorDTO.DepartureLocation.GetLocationId();
			DepartureLocationInfo = GetDeparturePopup();
			ArrivalLocationInfo = GetArrivalPopup();
			DepartureTimeTitle = DepartureDate.LocalizedTime(true);
			DepartureDayTitle = DepartureDate.FormattedDate();
			ArrivalLocationID = _sectorDTO.ArrivalLocation.GetLocationId();
			ArrivalTimeTitle = ArrivalDate.LocalizedTime(true);
			ArrivalDayTitle = ArrivalDate.FormattedDate();
			// Compares arrival with departure to produce the day-shift text that IsArrivalDayShift
			// checks.
			ArrivalDaysShiftText = ArrivalDate.GetNextDayArrivalText(DepartureDate);
			FlightDurationTitle = _sectorDTO.FlightDurationHours.GetSafe().ToSimpleRelativeNotation();
			FlightDistanceTitle = GetDistance();
			Stops = GetStopsInfo();
			Amenities = GetAmenitiesViewModel();
			// ElementAtOrDefault yields null for the sector after the last one, and a null leg or
			// sector list also gives null, so the next sector passed in may be null.
			Layovers = LayoverViewModel.ExtractLayoversList(_sectorDTO, _legDTO?.Sectors?.ElementAtOrDefault(_sectorIndex + 1));
			// Read after Layovers and IsLast are set, because HasNegativeLayover depends on both;
			// the colors follow from this one value.
			bool hasNegativeLayover = HasNegativeLayover;
			LineColor = (hasNegativeLayover ? "#FA6C7D" : GlobalConstants.Color.TintBlue);
			MiddleContainerColor = (hasNegativeLayover ? GlobalConstants.Color.LightYelow : GlobalConstants.Color.SoftGrey);
		}

		/// <summary>
		/// A separate operating carrier is flagged only when its id is non-empty, is not made up
		/// only of digits, and is not equal to the marketing carrier id.
		/// </summary>
		private void InitCarrierType()
		{
			if (!string.IsNullOrEmpty(_sectorDTO.OperatingCarrierId) && !_sectorDTO.OperatingCarrierId.IsConsistsOfDigits() && !_sectorDTO.OperatingCarrierId.Equals(_sectorDTO.MarketingCarrierId))
			{
				_isOperatingCarrier = true;
			}
		}

		/// <summary>
		/// With a separate operating carrier flagged, its name is placed in the localized
		/// operated-by text; otherwise the marketing carrier name is shown.
		/// </summary>
		private string GetCarrierName()
		{
			if (!_isOperatingCarrier)
			{
				return _sectorDTO.MarketingCarrier;
			}
			return string.Format(AppStrings.OfferDetails_Sector_OperationCarrier, _sectorDTO.OperatingCarrier);
		}

		/// <summary>
		/// The sector length is computed in kilometres, converted to the user's unit and then
		/// formatted.
		/// </summary>
		private string GetDistance()
		{
			DistanceModel distance = new DistanceModel
			{
				DistanceUnits = Distance.km,
				AmountValue = GetFlightLengthKm(_sectorDTO)
			}.ToUserDistance();
			return MeasurementsFormatter.FormatDistance(distance);
		}

		/// <summary>
		/// Adds up Vincenty distances between consecutive points (departure, each valid stop
		/// location in order, arrival), converting metres to kilometres per hop and rounding only
		/// the total. Hops of 100.4 km and 200.3 km total 300.7 and return 301; a null sector
		/// returns 0.
		/// </summary>
		private static int GetFlightLengthKm(FlightSectorNativeApiModel sector)
		{
			if (sector == null)
			{
				return 0;
			}
			List<GeoLocationNativeApiModel> list = new List<GeoLocationNativeApiModel>();
			double num = 0.0;
			list.Add(sector.DepartureLocation);
			if (sector.Stops != null)
			{
				list.AddRange(from r in sector.Stops
					where r.Location != null && r.Location.IsValid()
					select r.Location);
			}
			list.Add(sector.ArrivalLocation);
			for (int i = 1; i < list.Count; i++)
			{
				num += GeoLocationNativeApiModel.DistanceVincentyMeters(list[i - 1], list[i]) / 1000.0;
			}
			return (int)Math.Round(num);
		}

		/// <summary>
		/// The title shows the airport name formatted with the location id, or only the location id
		/// when the name is empty. The description joins metro, state and country, adding a comma
		/// before state or country only when that part is non-empty, so metro X, no state and
		/// country Y give X, Y. The terminal line is added last through a localized format that
		/// receives a newline.
		/// </summary>
		private TextLinesToolTipViewModel GetDeparturePopup()
		{
			TextLinesToolTipViewModel textLinesToolTipViewModel = new TextLinesToolTipViewModel();
			textLinesToolTipViewModel.TitleText = (string.IsNullOrEmpty(_sectorDTO?.DepartureLocation?.AirportName) ? _sectorDTO?.DepartureLocation?.LocationId : string.Format(AppStrings.Offer_Sector_TooltipAirportTitle, _sectorDTO?.DepartureLocation?.AirportName, _sectorDTO?.DepartureLocation?.LocationId));
			if (_sectorDTO != null)
			{
				StringBuilder stringBuilder = new StringBuilder();
				if (_sectorDTO.DepartureLocation != null)
				{
					stringBuilder.Append(_sectorDTO.DepartureLocation.MetroName);
					if (!string.IsNullOrEmpty(_sectorDTO.DepartureLocation.StateId))
					{
						stringBuilder.Append(", ");
					}
					stringBuilder.Append(_sectorDTO.DepartureLocation.StateId);
					if (!string.IsNullOrEmpty(_sectorDTO.DepartureLocation.CountryName))
					{
						stringBuilder.Append(", ");
					}
					stringBuilder.Append(_sectorDTO.DepartureLocation.CountryName);
				}
				if (!string.IsNullOrEmpty(_sectorDTO.DepartureTerminal))
				{
					stringBuilder.Append(string.Format(AppStrings.Offer_Sector_TooltipAirportDescriptionTerminalPart, Environment.NewLine, _sectorDTO.DepartureTerminal));
				}
				textLinesToolTipViewModel.DescriptionDetails = stringBuilder.ToString();
			}
			return textLinesToolTipViewModel;
		}

		/// <summary>
		/// Same layout as the departure tooltip, built from the arrival location and arrival
		/// terminal.
		/// </summary>
		private TextLinesToolTipViewModel GetArrivalPopup()
		{
			TextLinesToolTipViewModel textLinesToolTipViewModel = new TextLinesToolTipViewModel();
			textLinesToolTipViewModel.TitleText = (string.IsNullOrEmpty(_sectorDTO?.ArrivalLocation?.AirportName) ? _sectorDTO?.ArrivalLocation?.LocationId : string.Format(AppStrings.Offer_Sector_TooltipAirportTitle, _sectorDTO?.ArrivalLocation?.AirportName, _sectorDTO?.ArrivalLocation?.LocationId));
			if (_sectorDTO != null)
			{
				StringBuilder stringBuilder = new StringBuilder();
				if (_sectorDTO.ArrivalLocation != null)
				{
					stringBuilder.Append(_sectorDTO.ArrivalLocation.MetroName);
					if (!string.IsNullOrEmpty(_sectorDTO.ArrivalLocation.StateId))
					{
						stringBuilder.Append(", ");
					}
					stringBuilder.Append(_sectorDTO.ArrivalLocation.StateId);
					if (!string.IsNullOrEmpty(_sectorDTO.ArrivalLocation.CountryName))
					{
						stringBuilder.Append(", ");
					}
					stringBuilder.Append(_sectorDTO.ArrivalLocation.CountryName);
				}
				if (!string.IsNullOrEmpty(_sectorDTO.ArrivalTerminal))
				{
					stringBuilder.Append(string.Format(AppStrings.Offer_Sector_TooltipAirportDescriptionTerminalPart, Environment.NewLine, _sectorDTO.ArrivalTerminal));
				}
				textLinesToolTipViewModel.DescriptionDetails = stringBuilder.ToString();
			}
			return textLinesToolTipViewModel;
		}

		/// <summary>
		/// The row list is handed to the stop view model first and then filled with one row per
		/// stop, in order; with no stops it stays empty.
		/// </summary>
		private StopInfoViewModel GetStopsInfo()
		{
			List<StopDescriptionRow> list = new List<StopDescriptionRow>();
			StopInfoViewModel result = new StopInfoViewModel(list);
			if (_sectorDTO.Stops?.Count > 0)
			{
				foreach (StopInfoNativeApiModel stop in _sectorDTO.Stops)
				{
					list.Add(new StopDescriptionRow(stop.Location, stop.DurationHours));
				}
			}
			return result;
		}

		private OfferAmenitiesViewModel GetAmenitiesViewModel()
		{
			return new OfferAmenitiesViewModel(_sectorDTO, _bookingInfo, _extras, _flowType, _screen);
		}

		/// <summary>
		/// Only a plain aircraft shows its aircraft type; any other transport type shows the title
		/// for that transport type.
		/// </summary>
		private string GetAircraftTypeTitle()
		{
			if (TransportType == AircraftTransportType.Aircraft)
			{
				return _sectorDTO.AircraftType;
			}
			return TransportType.GetTransportTypetitle();
		}
	}
}
