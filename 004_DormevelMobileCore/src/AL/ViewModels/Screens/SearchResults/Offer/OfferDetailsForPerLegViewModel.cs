/*
 * Per-leg offer details screen. After the base translation, it optionally inserts change-leg rows
 * and computes a one-time leg highlight. SetupChangeLegBlocks must run before SetupHighlightedLeg,
 * because the highlight start is found by counting ChangeLeg rows. When the change-leg button is
 * hidden, no highlight results. Once SetLegHighlighted is called, ShouldHighlightLeg stays false
 * and later translations no longer recompute the highlight.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.Details;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.BL.Data.Managers;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer
{
    public class OfferDetailsForPerLegViewModel : OfferDetailsViewModel<OfferDetailsForPerLegNavigationParamter>
    {
        private bool _legHighlighted = false;

        public OfferDetailsForPerLegViewModel(IOfferDetailsManager flightDetailsManager,
            ISearchWizard searchWizard, IItineraryFavoritesManager favoritesManager) : base(flightDetailsManager,
            searchWizard, favoritesManager)
        {
        }

        public bool ShouldHighlightLeg => !_legHighlighted && LegToHighlight != null;

        public HighlightedLegModel LegToHighlight { get; private set; }

        public void SetLegHighlighted()
        {
            _legHighlighted = true;
        }

        internal void OnChangeItemButtonSelected(ChangeLegViewModel changeItemViewModel)
        {
            // A missing navigation parameter yields -1, and any negative count leaves the screen
            // where it is.
            var step = NavigationParameter?.GetCountPerLegScreensToSkip(changeItemViewModel.LegSignature) ?? -1;
            if (step < 0)
            {
                return;
            }

            // Goes back to the per-leg results screen, skipping the number of screens computed for
            // this leg's signature.
            Navigator.BackTo(new SingleScreen(typeof(PerLegRtSearchResutsViewModel)), step);
        }

        protected override void TranslateResult()
        {
            base.TranslateResult();

            SetupChangeLegBlocks();
            SetupHighlightedLeg();
        }

        private void SetupChangeLegBlocks()
        {
            if (NavigationParameter.IsChangeLegsButtonVisible)
            {
                OfferDetails.AddChangeLegBlocks(this);
            }
        }

        private void SetupHighlightedLeg()
        {
            // The early return on _legHighlighted keeps a repeated translation from rebuilding
            // LegToHighlight after it has been shown.
            if (_legHighlighted || !NavigationParameter.LegToHighlight.HasValue)
            {
                return;
            }

            var legIndex = NavigationParameter.LegToHighlight.Value;

            var startIndex = OfferDetails.GetHighlightStartIndexFromOfferDetails(legIndex);
            if (startIndex < 0)
            {
                return;
            }

            var length = OfferDetails.GetHighlightLength(startIndex);

            LegToHighlight = new HighlightedLegModel
            {
                StartIndex = startIndex,
                Length = length,
            };
        }
    }
}
