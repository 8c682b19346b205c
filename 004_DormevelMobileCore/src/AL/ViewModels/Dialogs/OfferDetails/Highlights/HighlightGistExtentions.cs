/*
 * Extension helpers that turn a HighlightGist into dialog display values: a localized title, an
 * icon resource name and a colour code read from enum attributes, plus a bool-to-gist mapping.
 */
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils;
using Dormevel.Mobile.Core.Utils.CommonAttributes;

namespace Dormevel.Mobile.Core.AL.ViewModels.Dialogs.OfferDetails.Highlights
{
    internal static class HighlightGistExtentions
    {
        internal static string GetDialogTitle(this HighlightGist highlightGist)
        {
            switch (highlightGist)
            {
                case HighlightGist.Neutral:
                    return AppStrings.Offer_Highlight_NeutralDialog_Title;
                case HighlightGist.Positive:
                    return AppStrings.Offer_Highlight_PositiveDialog_Title;
                case HighlightGist.Negative:
                    return AppStrings.Offer_Highlight_NegativeDialog_Title;
                // Any gist other than Neutral, Positive or Negative gets an empty title.
                default:
                    break;
            }
            return string.Empty;
        }

        internal static HighlightGist GetPositiveNegativeGist(this bool isPositive)
        {
            return isPositive ? HighlightGist.Positive : HighlightGist.Negative;
        }

        internal static string GetIconName(this HighlightGist highlightGist)
        {
            // Looks up the ResourceFileNameAttribute on the enum value through the shared cacher;
            // a value without the attribute yields an empty icon name.
            var resourceAttribute = EnumAttributeCacher.Instance.Get<HighlightGist, ResourceFileNameAttribute>(highlightGist);
            return resourceAttribute?.Name ?? string.Empty;
        }

        internal static string GetColorCode(this HighlightGist highlightGist)
        {
            var resourceAttribute = EnumAttributeCacher.Instance.Get<HighlightGist, ColorAttribute>(highlightGist);
            // Falls back to the fixed #333333 code when the value carries no ColorAttribute.
            return resourceAttribute?.ColorCode ?? "#333333";
        }
    }
}
