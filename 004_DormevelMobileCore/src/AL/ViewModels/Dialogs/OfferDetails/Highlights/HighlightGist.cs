/*
 * Tone of an offer highlight, each with a display color. Positive and Negative also carry an icon
 * resource, while Neutral carries none.
 */
using Dormevel.Mobile.Core.Utils.CommonAttributes;

namespace Dormevel.Mobile.Core.AL.ViewModels.Dialogs.OfferDetails.Highlights
{
    public enum HighlightGist
    {
        [Color("#333333")] Neutral = 0,

        [Color("#7ED321")]
        [ResourceFileName("ic_check_green")]
        Positive = 1,

        [Color("#FA6C7D")]
        [ResourceFileName("ic_attention")]
        Negative = 2
    }
}
