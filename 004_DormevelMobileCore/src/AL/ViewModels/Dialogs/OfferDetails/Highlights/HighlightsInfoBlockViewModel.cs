/*
 * One row in the highlights dialog, exposing the title icon, colour and text plus a description
 * for a single highlight.
 */
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;

namespace Dormevel.Mobile.Core.AL.ViewModels.Dialogs.OfferDetails.Highlights
{
    public class HighlightsInfoBlockViewModel
    {
        private readonly HighlightGist _titleGist;
        private readonly HighlightGist _blockGist;
        private Highlight _highlight;
        private readonly FlightSectorNativeApiModel _sectorNativeApiModel;

        #region Title
        public bool TitleIconVisiblity => _blockGist != HighlightGist.Neutral;
        public string TitleIconName => _blockGist.GetIconName();
        public string TitleForeColor => _blockGist.GetColorCode();
        public string TitleText => _highlight.GetFullTitle();
        #endregion

        #region Descrription
        public string _descriptionText;
        public string DescriptionText
        {
            get
            {
                // Built on first read from the highlight and flight sector, then cached. A null
                // result is not cached, so it is asked for again on the next read.
                return _descriptionText ?? (_descriptionText = _highlight.GetDescription(_sectorNativeApiModel));
            }
        }

        public bool IsDescriptionImage => _highlight == Highlight.HighComfort;
        #endregion

        public HighlightsInfoBlockViewModel(HighlightGist titleGist, Highlight highlight, FlightSectorNativeApiModel sectorNativeApiModel)
        {
            _titleGist = titleGist;
            _highlight = highlight;
            // The row shows its own sign only when the dialog title is neutral. For example, a
            // Positive title makes every row Neutral and hides the row icon, while a Neutral title
            // gives a negative highlight a Negative row gist.
            _blockGist = _titleGist == HighlightGist.Neutral ? _highlight.IsPositive().GetPositiveNegativeGist() : HighlightGist.Neutral;
            _sectorNativeApiModel = sectorNativeApiModel;
        }
    }
}
