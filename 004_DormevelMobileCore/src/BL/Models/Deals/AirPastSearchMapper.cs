using System;
using System.Linq;
using System.Text;
using BRIRIBEX.Web.Models.Deals;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.DAL.Entities;
using Dormevel.Mobile.Core.DAL.Entities.Deals;

namespace Dormevel.Mobile.Core.BL.Models.Deals
{
    public static class AirPastSearchMapper
    {
        /// <summary>
        /// Maps the model into entity data using the provided entity object containing the all the past search data.
        /// This maps the data from the server back to the database via the entity. The entity must exist prior.
        /// This new air past search model always takes the server prior one, not the one in the local databse.
        /// This value is first populated from the downlaoded search alert object (read model) that then
        /// has to be uploaded & update the entity. Then this will use the entity and re-update the read only data
        /// back into it.
        /// </summary>
        /// <param name="dto">Model created or downloaded from the server.</param>
        /// <param name="entity">The entity model OR null if this model is fresh from the server and has never been in the local database.</param>
        /// <returns>Air past search data model.</returns>
        public static AirPastSearchEntity ToModel(
            this AirPastSearchModel dto,
            AirPastSearchEntity entity)
        {
            if (dto == null)
            {
                return null;
            }

            bool isNew = entity == null;
            // With no existing entity, a new one is created and the previous-price value below is
            // also set.
            AirPastSearchEntity result = isNew ? new AirPastSearchEntity() : entity;
            result.ExternalId = dto.Id;
            result.Signature = dto.Signature;
            result.CabinType = dto.CabinTypeValue;

            // Departure and arrival locations are dereferenced without a null check, so both are
            // required.
            var origin = dto.DepartureLocation;
            result.DepartureLocationId = origin.LocationID;
            result.DepartureLocationName = origin.ShortName;
            result.DepartureOffsetHrs = origin.TimeOffsetHrs;
            result.DepartureLocationKey = origin.LocationKey;

            var destination = dto.ArrivalLocation;
            result.ArrivalLocationId = destination.LocationID;
            result.ArrivalLocationName = destination.ShortName;
            result.ArrivalOffsetHrs = destination.TimeOffsetHrs;
            result.ArrivalLocationKey = destination.LocationKey;

            // When there are no legs, an empty string is stored rather than null.
            result.LegsSerialized = dto.Legs == null ? string.Empty :
                BaseEntity.Serialize(dto.Legs);
            result.DepartureDate = dto.DepartureDate;
            // DepartureDate is local time at the origin; the origin offset is added to it.
            // Example: a 10:00 departure with offset 3 stores the ticks for 13:00.
            result.DepartureDateUtcTicks = dto.DepartureDate.AddHours(origin.TimeOffsetHrs).Ticks; // convert into UTC

            result.ReturnDate = dto.ReturnDate;

            result.ADTCnt = dto.Adults;
            result.CHDCnt = dto.Children;
            result.INFCnt = dto.Infants;

            // Round trip takes precedence over leg count; more than one leg means multi-city, and
            // anything else is one-way.
            if (dto.IsRoundTrip)
            {
                result.TripType = TripType.RoundTrip;
            }
            else if (dto.Legs != null && dto.Legs.Count() > 1)
            {
                result.TripType = TripType.MultiCity;

            }
            else
            {
                result.TripType = TripType.OneWay;
            }

            // For multicity trips the data lists all legs from the search, but only
            // the original origin and final destination are stored on server side.
            // On the client side, the origin, destination and one intermidiate stop
            // is saved. As there's no obvious way to reconsruct the sentence as it was
            // shown to the user, it's being done here and stored in the database.
            if (result.TripType == TripType.MultiCity)
            {
                // Example for legs A→B and B→C: the result is "A,B,B,C". Cities contribute their
                // MetroID, other locations their LocationID.
                StringBuilder locDelimStr = new StringBuilder();
                foreach (var leg in dto.Legs)
                {
                    if (leg.DepartureLocation.IsCity)
                    {
                        locDelimStr.Append(leg.DepartureLocation.MetroID);
                    }
                    else
                    {
                        locDelimStr.Append(leg.DepartureLocation.LocationID);
                    }

                    locDelimStr.Append(",");

                    if (leg.ArrivalLocation.IsCity)
                    {
                        locDelimStr.Append(leg.ArrivalLocation.MetroID);
                    }
                    else
                    {
                        locDelimStr.Append(leg.ArrivalLocation.LocationID);
                    }

                    locDelimStr.Append(",");
                }
                result.LegsLocationsDelimited = locDelimStr.ToString().TrimEnd(',');
            }

            // looks like server data is cached for 15 minutes so if any of the prices
            // change, it changes for all searches on the server. to prevent some weird
            // glitches, we'll only import price data when it changes, it's still stored
            // and also new price has to be in the past for being accepted.
            if (result.DatePosted < dto.DatePosted)
            {
                // A missing amount is stored as zero and a missing currency as an empty string,
                // never null.
                result.PriceAmount = dto.AmountCurrent == null ? decimal.Zero :
                    dto.AmountCurrent.AmountValue;
                result.OffsetAmount = dto.AmountOffset == null ? decimal.Zero :
                    dto.AmountOffset.AmountValue;
                result.Currency = dto.AmountCurrent?.Currency ?? string.Empty;
                result.DatePosted = dto.DatePosted;
            }

            // OffsetPosted is taken from the server only on first import; updates keep the local
            // value.
            if (isNew)
            {
                // this will set previous price to price posted
                result.OffsetPosted = dto.OffsetPosted;
            }

            // important ! this will sync our local object with the status on the
            // server, it is used to make the local DB entry use the server
            // status value, which might be different, eg. the subscription has
            // disabled from server (ie. User or the server did disable this by
            // some logic)
            result.IsTrackable = dto.Status == AirSearchSubscriptionStatus.Enabled;

            return result;
        }

        /// <summary>
        /// Maps the entity to the view model.
        /// </summary>
        /// <typeparam name="TVm">The type of the t vm.</typeparam>
        /// <typeparam name="TEnt">The type of the t ent.</typeparam>
        /// <param name="entity">The entity.</param>
        /// <returns></returns>
        public static TVm ToViewModel<TVm, TEnt>(this IAirPastSearchEntity entity)
            where TVm : IAirPastSearchEntity, new()
            where TEnt : IAirPastSearchEntity
        {
            if (entity == null)
            {
                return default;
            }

            TVm result = new TVm
            {
                Id = entity.Id,
                ExternalId = entity.ExternalId,
                Signature = entity.Signature,
                UserId = entity.UserId,
                IsTrackable = entity.IsTrackable,

                CabinType = entity.CabinType,

                DepartureLocationId = entity.DepartureLocationId,
                DepartureLocationName = entity.DepartureLocationName,
                DepartureOffsetHrs = entity.DepartureOffsetHrs,
                DepartureLocationKey = entity.DepartureLocationKey,

                ArrivalLocationId = entity.ArrivalLocationId,
                ArrivalLocationName = entity.ArrivalLocationName,
                ArrivalOffsetHrs = entity.ArrivalOffsetHrs,
                ArrivalLocationKey = entity.ArrivalLocationKey,

                LegsSerialized = entity.LegsSerialized,
                DepartureDate = entity.DepartureDate,
                DepartureDateUtcTicks = entity.DepartureDateUtcTicks,
                ReturnDate = entity.ReturnDate,

                ADTCnt = entity.ADTCnt,
                CHDCnt = entity.CHDCnt,
                INFCnt = entity.INFCnt,
                SRCCnt = entity.SRCCnt,
                YTNCnt = entity.YTNCnt,

                TripType = entity.TripType,

                LegsLocationsDelimited = entity.LegsLocationsDelimited,

                DatePosted = entity.DatePosted,
                OffsetPosted = entity.OffsetPosted,
                PriceAmount = entity.PriceAmount,
                OffsetAmount = entity.OffsetAmount,
                Currency = entity.Currency,

                ViewDateUtc = entity.ViewDateUtc
            };

            return result;
        }
    }
}
