/*
 * The network form of one fare feed item, plus an extension that copies it into a FeedItemEntity
 * for storage. The mapper fills an existing entity, so its row is kept, or creates a new one, and
 * reads amounts, currency and advice from the nested element.
 */
namespace Dormevel.Mobile.Core.BL.Data.Models.Feed
{
    using BRIRIBEX.Web.Models.Enums;
    using Dormevel.Mobile.Core.BL.Data.Enums;
    using Dormevel.Mobile.Core.BL.Data.Managers;
    using Dormevel.Mobile.Core.DAL.Entities.Feed;
    using System;

    /// <summary>
    /// Represents Native Api model.
    /// Used by network layer.
    /// </summary>
    public class FareFeedModel : IDtoWithId<string>
    {
        public string Id { get; set; }

        public string UserID { get; set; }

        public DateTime DatePosted { get; set; }

        public AirFareFeedElementModel FeedElement { get; set; }
    }

    public static class FeedModelMapper
    {
        /// <summary>
        /// Returns null for a null dto. With no FeedElement, only ExternalId and FeedDatePosted
        /// change, and the other fields of a passed-in entity keep their old values.
        /// </summary>
        public static FeedItemEntity ToModel(this FareFeedModel dto, FeedItemEntity entity)
        {
            if(dto == null)
            {
                return null;
            }

            var result = entity ?? new FeedItemEntity();
            result.ExternalId = dto.Id;
            result.FeedDatePosted = dto.DatePosted;

            var feedElement = dto.FeedElement;
            if(feedElement != null)
            {
                result.ItemType = feedElement.Type;
                result.Signature = feedElement.Signature;
                // A missing current amount stores an empty currency and zero, and a missing
                // previous amount stores zero.
                result.FeedItemCurrency = feedElement.AmountCurrent == null ? string.Empty : feedElement.AmountCurrent.Currency;
                result.AmountCurrent = feedElement.AmountCurrent == null ? decimal.Zero : feedElement.AmountCurrent.AmountValue;
                result.AmountPrevious = feedElement.AmountPrevious == null ? decimal.Zero : feedElement.AmountPrevious.AmountValue;

                var advice = feedElement.PredictionAdvice;
                // Without advice, the entity's PredictAdvice and AdviceType keep their previous
                // values.
                if(advice != null)
                {
                    result.PredictAdvice = advice.AdviceText;
                    result.AdviceType = advice.AdviceType;
                }
            }

            return result;
        }
    }
}
