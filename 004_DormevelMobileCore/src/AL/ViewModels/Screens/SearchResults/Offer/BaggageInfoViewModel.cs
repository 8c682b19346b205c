using Dormevel.Mobile.Core.Resources;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer
{
    /// <summary>
    /// Baggage of one leg on the details screen. Known only from booking info: until the checked
    /// pieces are set, the info row says the data is coming (or missing, once repriced).
    /// </summary>
    public sealed class BaggageInfoViewModel
    {
        public BaggageInfoRow CarryOnBag { get; } = new BaggageInfoRow();

        public BaggageInfoRow CheckedBags { get; } = new BaggageInfoRow();

        public BaggageInfoRow InfoRow { get; }

        public bool ShowBaggage => CheckedBags.ShowBaggage;

        public BaggageInfoViewModel(bool isRepriced)
        {
            InfoRow = new BaggageInfoRow
            {
                ShowBaggage = true,
                ForeColor = GlobalConstants.Color.GrayText,
                AmountText = isRepriced ? AppStrings.No_info_text : AppStrings.GettingInfo_text
            };
        }
    }

    /// <summary>
    /// One baggage line: icon colour and amount text, hidden while the amount is unknown.
    /// </summary>
    public sealed class BaggageInfoRow
    {
        public bool ShowBaggage { get; internal set; }

        public string ForeColor { get; internal set; }

        public string AmountText { get; internal set; }

        /// <summary>
        /// A negative count means unknown and hides the row; no pieces show in gray.
        /// </summary>
        public void SetBaggage(int pieces)
        {
            ShowBaggage = pieces >= 0;
            AmountText = ShowBaggage ? $"{pieces} x" : string.Empty;
            ForeColor = pieces > 0 ? GlobalConstants.Color.TintBlue : GlobalConstants.Color.GrayText;
        }
    }
}
