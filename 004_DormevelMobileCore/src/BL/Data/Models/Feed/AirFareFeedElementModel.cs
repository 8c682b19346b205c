/*
 * Extends the fare feed element with the search signature, optional price prediction advice and
 * the feed item type.
 */
namespace Dormevel.Mobile.Core.BL.Data.Models.Feed
{
    using Dormevel.Mobile.Core.BL.Data.Enums;

    /// <summary>
    /// Represents local used entity.
    /// </summary>
    public class AirFareFeedElementModel : FareFeedElementModel
    {
        public string Signature { get; set; }

        public FarePredictionAdviceElementModel PredictionAdvice { get; set; }

        public AirFareFeedType Type { get; set; }
    }
}
