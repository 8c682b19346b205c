/*
 * Describes a value tag on an offer: its key, title, full description, an alternative dates flag
 * and a tooltip view model. Its TagType property is an ItineraryTagKey, not the TagType enum of
 * the Offer namespace.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Tooltips.Common;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Result;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.ValueTags
{
    public interface IOfferValueTag
    {
        ItineraryTagKey TagType { get; }
        string TagTitle { get; }
        string TagFullDescriptionText { get; }
        bool IsAlternativeDates { get; }
        TextLinesToolTipViewModel Tooltip { get; }
    }
}
