/*
 * Wraps a ConfidenceView as a RecyclerView row holder and exposes it, already typed, through
 * Confidence, so binding code needs no cast.
 */
using AndroidX.RecyclerView.Widget;
using Dormevel.Mobile.Droid.AL.CustomUI;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.OfferDetails
{
    public class OfferDetailsConfidenceViewHolder : RecyclerView.ViewHolder
    {
        public ConfidenceView Confidence { get; }

        public OfferDetailsConfidenceViewHolder(ConfidenceView itemView) : base(itemView)
        {
            Confidence = itemView;
        }
    }
}
