/*
 * Stores a favorited itinerary as one sqlite-net row: display texts, colors, flags and prices,
 * plus identity and lifetime columns. The named indexes on UserId, Signature and SearchSignature
 * support lookups by those columns. ViewDateUtc and TimeToDie satisfy the view-date and
 * mortal-entity contracts that the class implements.
 */
using System;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Managers;
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.DAL.Entities.Cache;
using Dormevel.Mobile.Core.DAL.Entities.Common;
using Dormevel.Mobile.Core.DAL.Entities.Contracts;
using Dormevel.Mobile.Core.Utils.Extentions;
using Dormevel.Mobile.Core.Utils.Serialization;
using SQLite;

namespace Dormevel.Mobile.Core.DAL.Entities.FavoriteItinerary
{
    [UserlessEntity]
    public class FavoriteItineraryEntity : IEntity, ISignatureContaining, IViewDateContaining, IEntityWithExternalId<string>, IMortalEntity
    {
        /// <summary>
        /// Computed from Signature and marked Ignore, so it adds no column and always matches
        /// Signature.
        /// </summary>
        [Ignore]
        public string ExternalId => Signature;

        public long Id { get; set; }
        [Indexed(Name = "FavoriteUserId")]
        public string UserId { get; set; }
        public DateTime ViewDateUtc { get; set; }
        [Indexed(Name = "FavItnySignature")]
        public string Signature { get; set; }
		/// <summary>
		/// SearchSignature gets its own named index, separate from the itinerary Signature index.
		/// </summary>
		[Indexed(Name = "FavSearchSignature")]
		public string SearchSignature { get; set; }

		public DateTime TimeToDie { get; set; }

		public string Title { get; set; }
        public bool HasHighlights { get; set; }
        public string Highlights { get; set; }
        public string Amenities { get; set; }
        public string Legs { get; set; }
        public string HeaderColor { get; set; }
        public string TitleTextColor { get; set; }
        public bool CheckMarkVisible { get; set; }
        public bool IsDefaultHeader { get; set; }
        /// <summary>
        /// sqlite-net stores enum properties as integers by default.
        /// </summary>
        public ItineraryTagKeyNativeApiModel ItineraryType { get; set; }

        public string RouteText { get; set; }
        public bool ShowTotalPrice { get; set; }
        public decimal PricePerAdult { get; set; }
        public decimal TotalPriceAmount { get; set; }
        public string Currency { get; set; }

	    public DateTime DatePosted { get; set; }
    }
}
