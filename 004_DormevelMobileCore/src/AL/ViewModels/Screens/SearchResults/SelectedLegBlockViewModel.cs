/*
 * Holds the display state of the block that shows an already selected leg, plus two tap callbacks
 * supplied by its owner. The setters are internal, so code outside this assembly can only read the
 * state. Taps call back only while Enabled is true, and Enabled starts false.
 */
using System;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults
{
    public sealed class SelectedLegBlockViewModel
    {
        public bool IsVisible { get; internal set; }

        public string SelectedLegMessage { get; internal set; }

        public string ChangeSelectedLegButtonText { get; internal set; }

        public ItineraryLegViewModel Leg { get; internal set; }

        public string SelectedLegTotalPriceText { get; internal set; }

        public bool Enabled { get; internal set; }

        private readonly Action _onLegClick;
        private readonly Action _onChangeClick;

        public SelectedLegBlockViewModel(Action onLegClick, Action onChangeClick)
        {
            _onLegClick = onLegClick;
            _onChangeClick = onChangeClick;
            // Both messages start as empty strings rather than null until the owner fills them.
            SelectedLegMessage = string.Empty;
            SelectedLegTotalPriceText = string.Empty;
        }

        public void OnLegClick()
        {
            if (Enabled)
            {
                _onLegClick?.Invoke();
            }
        }

        public void OnChangeClick()
        {
            if (Enabled)
            {
                _onChangeClick?.Invoke();
            }
        }
    }
}
