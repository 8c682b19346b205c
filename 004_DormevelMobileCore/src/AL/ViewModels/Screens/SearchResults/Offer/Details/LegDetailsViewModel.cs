/*
 * Builds the display row for one leg from its DTO and the booking info for each sector. The
 * constructor first creates one SectorDetailsViewModel per sector, then fills baggage info from
 * the booking info, then derives the route, date, duration, stops and arrival titles. Booking info
 * is matched to sectors by position, so the array needs at least as many entries as the leg has
 * sectors. A null leg, a null sector list, a null entry or a short array throws DormevelException.
 * The leg signature is computed on first use and cached for change requests.
 */
using System.Collections.Generic;
using System.Linq;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.ExtraDetails;
using Dormevel.Mobile.Core.BL.Data.Extensions;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Result;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Core.Utils.Extentions;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.Details
{
    public sealed class LegDetailsViewModel: IOfferDetailsRow
    {
        public OfferDetailsRowType RowType => OfferDetailsRowType.Leg;

        private FlowType _flowType;
        private readonly GlobalConstants.AnalyticsEvents.ItineraryDetailsType _screen;
        internal AirFlightLegNativeApiModel _legDTO;
        private AirPassengerSectorNativeApiModel[] _sectorsBookingInfo;
        private string _legId;
        /// <summary>
        /// GetLegSignature(true) is called on first read and its result is kept in _legId. It is
        /// called again only if it returned null.
        /// </summary>
        internal string LegSignature => _legId ?? (_legId = _legDTO.GetLegSignature(true));
        
        public BaggageInfoViewModel BaggageInfo;

        public List<SectorDetailsViewModel> Sectors;

        public string RouteTitle { get; private set; }
        public string DepartureMonthText { get; private set; }
        public string DepartureDayText { get; private set; }
        public string LegDurationTitle { get; private set; }
        public string StopsInfoTitle { get; private set; }
        public string ArrivalInfoTitle { get; private set; }

        /// <summary>
        /// extras must be non-null, since it is read for IsRepriced. InitSectors runs first so that
        /// bad input throws before anything else is built, and InitPropValues runs last because
        /// every title reads Sectors.
        /// </summary>
        public LegDetailsViewModel(AirFlightLegNativeApiModel legDTO, AirPassengerSectorNativeApiModel[] sectorsBookingInfo, DetailsExtraParameters extras, FlowType flowType, GlobalConstants.AnalyticsEvents.ItineraryDetailsType screen)
        {
            _flowType = flowType;
            _screen = screen;
            _legDTO = legDTO;

            _sectorsBookingInfo = sectorsBookingInfo;
            InitSectors(extras);
            BaggageInfo = new BaggageInfoViewModel(extras.IsRepriced);
            BaggageInfoConverter.TranslateLegBaggage(BaggageInfo, sectorsBookingInfo);

            InitPropValues();
        }

        void InitSectors(DetailsExtraParameters extras)
        {
            Sectors = new List<SectorDetailsViewModel>();
            if (_legDTO == null || _legDTO.Sectors == null)
            {
                throw new DormevelException("Leg DTO has no sectors to init sector viewmodel!");
            }

            // Each sector gets its position and the total count, so a 3-sector leg passes indices
            // 0, 1 and 2, each with length 3.
            for (int i = 0, length = _legDTO.Sectors.Length; i < length; i++)
            {
                var sectorDTO = _legDTO.Sectors[i];
                if (sectorDTO == null)
                {
                    throw new DormevelException("Sector DTO is null! Sector viewmodel initialization failed!");
                }

                // Booking info is paired with sectors by index. Entries past the last sector are
                // ignored, but a shorter array fails here.
                if (_sectorsBookingInfo.Length <= i)
                {
                    throw new DormevelException("Wrong index for sector booking info! Sector viewmodel initialization failed!");
                }

                var sectorBookingInfoDTO = _sectorsBookingInfo[i];
                if (sectorBookingInfoDTO == null)
                {
                    throw new DormevelException("Booking info DTO is null! Sector viewmodel initialization failed!");
                }

                Sectors.Add(new SectorDetailsViewModel(_legDTO, sectorDTO, sectorBookingInfoDTO, extras, i, length, _flowType, _screen));
            }
        }

        private void InitPropValues()
        {
            RouteTitle = GetRouteTitle();
            SetDepartureDayInfo();
            // The duration title comes from the leg DTO's own travel hours, not from the sectors.
            LegDurationTitle = _legDTO.TravelDurationHours.GetSafe().GetTimeSpan();
            StopsInfoTitle = GetStopsCountTitle();
            ArrivalInfoTitle = GetArrivalInfoTitle();
        }

        string GetRouteTitle()
        {
            if (Sectors == null || Sectors.Count < 1)
                return string.Empty;

            // The route joins the metro name of the first departure and the last arrival, so
            // sectors A to B and B to C give "A - C". A missing name leaves that side blank, as in
            // " - C".
            var depLoc = _legDTO.Sectors.FirstOrDefault()?.DepartureLocation?.MetroName;
            var arrLoc = _legDTO.Sectors.LastOrDefault()?.ArrivalLocation?.MetroName;

            return $"{depLoc} - {arrLoc}";
        }

        void SetDepartureDayInfo()
        {
            // With no sectors, DepartureMonthText and DepartureDayText stay null.
            if (Sectors == null || Sectors.Count < 1)
                return;

            var firstSector = Sectors.FirstOrDefault();
            if (firstSector == null)
                return;

            // Formats with the current culture: the abbreviated month in upper case and a
            // two-digit day, such as "05".
            DepartureMonthText = firstSector.DepartureDate.ToString("MMM").ToUpper();
            DepartureDayText = firstSector.DepartureDate.ToString("dd");
        }

        string GetStopsCountTitle()
        {
            if (Sectors == null)
            {
                return string.Empty;
            }

            // Combines the Stops of every sector into one count, then turns that count into the
            // title.
            return Sectors.Select(s => s.Stops).GetStopsCount().GetStopsCountTitle();
        }

        string GetArrivalInfoTitle()
        {
            if (Sectors == null || Sectors.Count < 1)
            {
                return string.Empty;
            }

            // Compares the last sector's arrival with the first sector's departure. A difference
            // of 0 gives no text; otherwise the difference fills the arrival-day format string,
            // along with its day text and plural ending.
            var dayDiff = Sectors.LastOrDefault().ArrivalDate.GetDaysDiffForNextDayArrival(Sectors.FirstOrDefault().DepartureDate);
            if (dayDiff == 0)
            {
                return string.Empty;
            }

            return string.Format(AppStrings.Flight_arrival_day_info, dayDiff.GetNextDayArrivalTextByDaysDiff(), dayDiff.GetPluralEnding(false));
        }
    }
}
