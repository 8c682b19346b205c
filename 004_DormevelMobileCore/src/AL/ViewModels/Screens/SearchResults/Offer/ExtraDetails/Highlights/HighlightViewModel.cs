/*
 * Holds one flight highlight for display. Only HighlightType goes through JSON, so the
 * constructor, which is also used on deserialization, rebuilds the ignored sign, the upper-cased
 * title and the color from it; negative highlights get a fixed hex color.
 */
using Dormevel.Mobile.Core.BL.Data.Enums;
using Newtonsoft.Json;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.ExtraDetails.Highlights
{
    public sealed class HighlightViewModel
    {
        public Highlight HighlightType { get; }

        [JsonIgnore]
        public bool IsPositive;

        [JsonIgnore]
        public string Text;

        [JsonIgnore]
        public string HihghlightColor { get; }

        [JsonConstructor]
        public HighlightViewModel(Highlight highlightType)
        {
            HighlightType = highlightType;
            IsPositive = HighlightType.IsPositive();
            Text = HighlightType.GetTitle().ToUpperInvariant();
            HihghlightColor = IsPositive ? GlobalConstants.Color.GreenPredictionChart : "#FA6C7D";
        }
    }
}
