/*
 * Past air search record that combines the deal, suggestion, signature and view-date contracts. On
 * top of these it adds trackability, cabin, passenger counts, price and offset amounts with one
 * currency, location keys, and legs stored as strings.
 */
using System;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.DAL.Entities.Contracts;
using Dormevel.Mobile.Core.DAL.Entities.Enums;
using BRIRIBEX.Web.Models.Enums;

namespace Dormevel.Mobile.Core.BL.Data.Models.Deals
{
    public interface IAirPastSearchModel: IDealModel, ISearchSuggestion, ISignatureContaining, IViewDateContaining
    {
        Boolean IsTrackable { get; set; }
        
        string LegsLocationsDelimited { get; set; }
    
        AircraftCabinEnum CabinType { get; set; }
  
        /// <summary>
        /// ADT, CHD, INF, SRC and YTN are separate int counts, one for each passenger category.
        /// </summary>
        int ADTCnt { get; set; }
  
        int CHDCnt { get; set; }
  
        int INFCnt { get; set; }
  
        int SRCCnt { get; set; }
  
        int YTNCnt { get; set; }
  
        /// <summary>
        /// PriceAmount and OffsetAmount are both decimal, and the contract gives them one shared
        /// Currency string.
        /// </summary>
        decimal PriceAmount { get; set; }
  
        decimal OffsetAmount { get; set; }
  
        string Currency { get; set; }
  
        /// <summary>
        /// OffsetPosted is nullable, so an offset may have no posting time.
        /// </summary>
        DateTime? OffsetPosted { get; set; }
  
        string DepartureLocationKey { get; set; }
  
        string ArrivalLocationKey { get; set; }
  
        /// <summary>
        /// Legs are kept as a serialized string here, next to the delimited string of leg locations
        /// above.
        /// </summary>
        string LegsSerialized { get; set; }
  
        TripType TripType { get; set; }
    }
}
