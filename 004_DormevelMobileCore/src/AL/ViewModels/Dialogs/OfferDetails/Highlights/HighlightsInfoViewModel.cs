/*
 * Dialog model listing offer highlights. The header, the per-highlight blocks and the single OK
 * option are each built lazily on first read and then cached. The header gist is computed from the
 * whole list and passed to every block, so the blocks depend on the header, and reading Highlights
 * also builds Header.
 */
using System;
using System.Collections.Generic;

using Dormevel.Mobile.Core.AL.ViewModels.Dialogs.Common;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils.Dialogs;

using System.Linq;

namespace Dormevel.Mobile.Core.AL.ViewModels.Dialogs.OfferDetails.Highlights
{
    public class HighlightsInfoViewModel : BaseDialogViewModel
    {
        private List<Highlight> _highlightsList;
        private readonly FlightSectorNativeApiModel _sectorNativeApiModel;

        private HighlightsInfoTitleViewModel _header;
        public HighlightsInfoTitleViewModel Header
        {
            get
            {
                return _header ?? (_header = GetHeader());
            }
        }
        private List<HighlightsInfoBlockViewModel> _highlights;
        public List<HighlightsInfoBlockViewModel> Highlights
        {
            get
            {
                return _highlights ?? (_highlights = GetHighlightBlocks());
            }
        }

        private List<DialogOption> _options;
        public List<DialogOption> Options
        {
            get
            {
                return _options ?? (_options = GetDialogOptions());
            }
        }

        public HighlightsInfoViewModel(List<Highlight> highlights, FlightSectorNativeApiModel sectorNativeApiModel)
        {
            // A null or empty list throws ArgumentException, so GetHeader always sees at least one
            // group.
            if(highlights == null || highlights.Count == 0)
                throw new ArgumentException($"{nameof(highlights)} parameter should contain list of highlights!");
            
            _highlightsList = highlights;
            _sectorNativeApiModel = sectorNativeApiModel;
        }

        private HighlightsInfoTitleViewModel GetHeader()
        {
            // Groups the highlights by IsPositive and keeps only the distinct keys. Two positive
            // highlights give one key and a Positive title, while a mix of positive and negative
            // gives two keys and a Neutral title.
            var isPositiveEnum = _highlightsList
                .GroupBy(h => h.IsPositive())
                .Select(higlightGroup => higlightGroup.Key);

            var isPositiveGroupes = isPositiveEnum.ToList();

            if (isPositiveGroupes?.Count == 1)
                return new HighlightsInfoTitleViewModel(isPositiveGroupes[0].GetPositiveNegativeGist());
            
            return new HighlightsInfoTitleViewModel(HighlightGist.Neutral);
        }

        private List<HighlightsInfoBlockViewModel> GetHighlightBlocks()
        {
            // Reads Header.TitleGist, which forces the header to be built first if it is not yet
            // cached.
            return _highlightsList.Select(h => new HighlightsInfoBlockViewModel(Header.TitleGist, h, _sectorNativeApiModel)).ToList();
        }

        private List<DialogOption> GetDialogOptions()
        {
            // One Neutral option titled with the upper-cased OK text, with no OptionAction set.
            return new List<DialogOption>()
            {
                new DialogOption()
                {
                    Kind = DialogOptionKind.Neutral,
                    Title = AppStrings.Message_Ok.ToUpper()
                }
            };
        }
    }
}
