/*
 * Shows one flight leg as a row that is either collapsed to a single summary row, or expanded into
 * the leg row followed by one row per sector. The constructor gets the leg details from the screen
 * view model by index and builds Rows right away. ToggleExpand rebuilds Rows when the expanded
 * state flips, and only expandable legs can flip. The screen view model is held weakly, so the
 * change button passes the leg signature to ChangeFlight only while that screen is still alive.
 * The collapsed summary row is built once and reused on later toggles.
 */
using System;
using System.Linq;
using Dormevel.Mobile.Core.BL.Data.Extensions;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Mappers;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.SL;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.Details
{
    public sealed class ExpandableLegViewModel: IOfferDetailsRow, IExpandableSection
    {
        public OfferDetailsRowType RowType => OfferDetailsRowType.ExpandableFlight;

        public bool Expanded { get; private set; }
        public bool ChangeButtonVisible { get; internal set; }
        public bool ChangeButtonEnabled { get; internal set; }
        public bool Expandable { get; private set; }
        /// <summary>
        /// The constructor calls UpdateRows, so after construction this is always at least 1.
        /// </summary>
        public int RowCount => Rows?.Length ?? 0;
        public IOfferDetailsRow[] Rows { get; private set; }
        public string ButtonTitle { get; internal set; }

        /// <summary>
        /// Legs that cannot expand draw their arrow in the gray text color.
        /// </summary>
        public string ArrowColor => Expandable ? "#333333" : GlobalConstants.Color.GrayText;

        /// <summary>
        /// Held weakly so this row does not keep the screen view model alive.
        /// </summary>
        private readonly WeakReference<IItineraryDetailsViewModel> _screenViewModel;
        private readonly LegDetailsViewModel _legModel;
        public readonly int LegIndex;
        public readonly string Title;
        public readonly string DepratureDate;

        CollapsedLeg _collapsedLeg;

        /// <summary>
        /// Order matters: _legModel must be set before UpdateRows and GetDepratureDate read it, and
        /// Expandable must be set before UpdateRows, because the collapsed row copies it into
        /// Enabled. legNumber is zero-based, so index 0 gives the title "Flight 1" when the word is
        /// "Flight".
        /// </summary>
        public ExpandableLegViewModel(int legNumber, IItineraryDetailsViewModel screenViewModel, bool expanded = false, bool expandable = true)
        {
            LegIndex = legNumber;
            _screenViewModel = new WeakReference<IItineraryDetailsViewModel>(screenViewModel);
            _legModel = screenViewModel.GetLegDetailsViewModel(LegIndex);
            Expanded = expanded;
            Expandable = expandable;
            UpdateRows();
            Title = $"{AppStrings.Flight_word} {LegIndex + 1}";
            DepratureDate = GetDepratureDate();
            ChangeButtonVisible = true;
            // The change button is visible for every leg but enabled only for expandable ones.
            ChangeButtonEnabled = expandable;
        }

        public void ToggleExpand()
        {
            // A non-expandable leg ignores toggles and keeps the expanded state it was given at
            // construction.
            if (Expandable)
            {
                Expanded = !Expanded;
                UpdateRows();
            }
        }

        public void OnChangeButtonClick()
        {
            // Does nothing if the screen view model has already been collected.
            if (_screenViewModel.TryGetTarget(out var target) && target != null)
            {
                target.ChangeFlight(_legModel.LegSignature);
            }
        }

		void UpdateRows()
		{
			// Expanded legs get one slot for the leg row plus one per sector, so a 2-sector leg
			// gets 3 rows: the leg, sector 0, then sector 1.
			Rows = Expanded
                ? new IOfferDetailsRow[_legModel.Sectors.Count + 1]
                : new IOfferDetailsRow[1];

            if (Expanded)
            {
                Rows[0] = _legModel;

                for (int i = 0; i < _legModel.Sectors.Count; i++)
                {
                    Rows[i + 1] = _legModel.Sectors[i];
                }
            }
            else
            {
                Rows[0] = GetCollapsedLegViewModel();
            }
        }

        string GetDepratureDate()
        {
            // Returns an empty string when there are no sectors or the first departure date is
            // unset; otherwise it returns the formatted date in parentheses.
            if (_legModel?.Sectors == null || _legModel.Sectors.Count < 1)
				return string.Empty;

            var firstSector = _legModel.Sectors.FirstOrDefault();
            if (firstSector == null)
                return string.Empty;

            return firstSector.DepartureDate != default(DateTime) ? "(" + firstSector.DepartureDate.FormattedDate() + ")" : string.Empty;
        }

        CollapsedLeg GetCollapsedLegViewModel()
        {
	        // Cached on first use. Enabled stays correct because Expandable is set only in the
	        // constructor.
	        if (_collapsedLeg != null)
		        return _collapsedLeg;
	        _collapsedLeg = new CollapsedLeg(OfferToFullResultMapper.MapLeg(_legModel._legDTO))
	        {
		        Enabled = Expandable,
	        };
	        return _collapsedLeg;
        }
    }

    /// <summary>
    /// The single row shown for a collapsed leg. It wraps the leg mapped to the full-result model,
    /// and Enabled mirrors whether the owning leg can expand.
    /// </summary>
    public sealed class CollapsedLeg: IOfferDetailsRow
    {
        public OfferDetailsRowType RowType => OfferDetailsRowType.CollapsedLeg;

        public bool Enabled { get; internal set; }
        public readonly BL.Data.Models.Search.FullResult.ItineraryLegViewModel ItineraryLegViewModel;

        public CollapsedLeg(BL.Data.Models.Search.FullResult.ItineraryLegViewModel itineraryLegViewModel)
        {
            ItineraryLegViewModel = itineraryLegViewModel;
        }
    }
}
