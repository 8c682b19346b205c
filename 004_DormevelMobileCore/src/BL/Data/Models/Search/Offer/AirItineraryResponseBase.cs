/*
 * Shared itinerary response fields, plus a clone built in two steps. Clone calls the virtual
 * CreateSelf to get a fresh instance, then the virtual CloneTo copies the fields into it.
 * Subclasses override either hook to change the type produced or to copy extra fields. The copy is
 * shallow, so AirItinerary and ShortStayWarning end up as shared references rather than
 * duplicates.
 */
using System;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Offer
{
    public class AirItineraryResponseBase : IAirItitneraryResponse, ICloneable
    {
        public AirItineraryState State { get; set; }
        public AirItineraryNativeApiModel AirItinerary { get; set; }
        public string ItinerarySignature { get; set; }
        public string ItnyHash { get; set; }
        public string ItineraryId { get; set; }
        public TimeSpan Ttl { get; set; }
        public bool HasLowQualityCommission { get; set; }
        public ShortStayWarningNativeApiModel ShortStayWarning { get; set; }
        public bool ShowCovidRestrictionsBanner { get; set; }

        public object Clone()
        {
            var instance = CreateSelf();

            CloneTo(instance);

            return instance;
        }

        /// <summary>
        /// Overrides should call this base method so that the nine shared fields are still copied.
        /// </summary>
        protected virtual void CloneTo(AirItineraryResponseBase airItinerary)
        {
            airItinerary.State = State;
            airItinerary.AirItinerary = AirItinerary;
            airItinerary.ItnyHash = ItnyHash;
            airItinerary.ItineraryId = ItineraryId;
            airItinerary.ItinerarySignature = ItinerarySignature;
            airItinerary.Ttl = Ttl;
            airItinerary.HasLowQualityCommission = HasLowQualityCommission;
            airItinerary.ShortStayWarning = ShortStayWarning;
            airItinerary.ShowCovidRestrictionsBanner = ShowCovidRestrictionsBanner;
        }

        /// <summary>
        /// A subclass that does not override this gets a plain base instance from Clone, without
        /// its own members.
        /// </summary>
        protected virtual AirItineraryResponseBase CreateSelf() => new AirItineraryResponseBase();
    }
}
