/*
 * One flight sector: marketing and operating carriers, times, endpoints, terminals, aircraft,
 * durations, layover, transport type, stops and amenities. The three ToConvert properties return
 * AircraftType, Amenities and TransportType under a second name, and only the amenities one is
 * left out of JSON. GetSectorSignature appends this sector's part of a leg signature to a shared
 * builder, which AirFlightLegNativeApiModel.GetLegSignature fills sector by sector.
 */
using System;
using System.Collections.Generic;
using BRIRIBEX.Web.Models.Amenities;
using BRIRIBEX.Web.Models.Enums;
using Dormevel.Mobile.Core.BL.Data.Models.Contracts;
using Newtonsoft.Json;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Offer
{
    public sealed class FlightSectorNativeApiModel : IAmenitesInfoContainer
    {
        public string MarketingFlightNumber { get; set; }
        public string MarketingCarrierId { get; set; }
        public string MarketingCarrier { get; set; }
        public string OperatingCarrierId { get; set; }
        public string OperatingCarrier { get; set; }
        public DateTime DepartureDate { get; set; }
        public DateTime ArrivalDate { get; set; }
        public GeoLocationNativeApiModel DepartureLocation { get; set; }
        public GeoLocationNativeApiModel ArrivalLocation { get; set; }
        public string DepartureTerminal { get; set; }
        public string ArrivalTerminal { get; set; }
        public string AircraftType { get; set; }
        public double FlightDurationHours { get; set; }
        public double GroundDurationHours { get; set; }
        public LayoverTypeNativeApiModel LayoverType { get; set; }
        public AircraftTransportType TransportType { get; set; }
        public List<StopInfoNativeApiModel> Stops { get; set; }
        public AmenitiesNativeApiResponse Amenities { get; set; }

        public string AircraftTypeToConvert => AircraftType;

        /// <summary>
        /// Without this attribute, JSON output would carry the amenities twice, here and under
        /// Amenities.
        /// </summary>
        [JsonIgnore]
        public AmenitiesNativeApiResponse AmenitiesToConvert => Amenities;

        public AircraftTransportType TransportTypeToConvert => TransportType;

        /// <summary>
        /// Appends :from-to and uses ??? for a missing location. appendDate adds ddMMyy after the
        /// origin, and physicalFlights adds HHmm after each end. For example, with physicalFlights
        /// alone the output is :AAA0830-BBB1045.
        /// </summary>
        public void GetSectorSignature(System.Text.StringBuilder sb, bool physicalFlights, bool appendDate=false)
        {
            // The leading colon keeps the sectors apart when several of them append to one
            // builder.
            sb.Append(":");
            sb.Append(DepartureLocation?.LocationId ?? "???");
            if (appendDate) sb.Append(DepartureDate.ToString("ddMMyy"));
            if (physicalFlights) sb.Append(DepartureDate.ToString("HHmm"));
            sb.Append("-");
            sb.Append(ArrivalLocation?.LocationId ?? "???");
            if (physicalFlights) sb.Append(ArrivalDate.ToString("HHmm"));
        }

    }
}
