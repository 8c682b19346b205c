/*
 * Describes the data a feed item carries: its posting date, current and previous amounts in one
 * currency, item type, advice text and advice type, plus the view date it inherits through
 * IViewDateContaining.
 */
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.DAL.Entities.Contracts;
using System;
using Core.BL.Data.Models.PricePredict.DTO;

namespace Dormevel.Mobile.Core.DAL.Entities.Feed
{
    public interface IFeedExternalData : IViewDateContaining
    {
        DateTime FeedDatePosted { get; set; }

        decimal AmountCurrent { get; set; }
        decimal AmountPrevious { get; set; }

        string FeedItemCurrency { get; set; }
        AirFareFeedType ItemType { get; set; }

        string PredictAdvice { get; set; }
        PricePredictFareAdviceType AdviceType { get; set; }
    }
}
