/*
 * One feed row describing a fare change: the current and previous amounts with their currency, the
 * feed item type and the price-prediction advice, kept with a user id and a view date through
 * sqlite-net.
 */
using System;
using Core.BL.Data.Models.PricePredict.DTO;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Managers;
using Dormevel.Mobile.Core.DAL.Entities.Common;
using Dormevel.Mobile.Core.DAL.Entities.Contracts;
using SQLite;

namespace Dormevel.Mobile.Core.DAL.Entities.Feed
{
    [UserlessEntity]
    public class FeedItemEntity : IEntity, ISignatureContaining, IFeedExternalData, IViewDateContaining, IEntityWithExternalId<string>
    {
        public long Id { get; set; }
        public string UserId { get; set; }

	    /// <summary>
	    /// Unique index: inserting a second row with the same ExternalId fails with a constraint
	    /// error.
	    /// </summary>
	    [Indexed(Name = "UniqueIdentifier", Order = 1, Unique = true)]
	    public string ExternalId { get; set; }
        public string Signature { get; set; }
        public DateTime FeedDatePosted { get; set; }
        public decimal AmountCurrent { get; set; }
        public decimal AmountPrevious { get; set; }
        public string FeedItemCurrency { get; set; }
        public AirFareFeedType ItemType { get; set; }
        public string PredictAdvice { get; set; }
        public PricePredictFareAdviceType AdviceType { get; set; }
        public DateTime ViewDateUtc { get; set; }
    }
}
