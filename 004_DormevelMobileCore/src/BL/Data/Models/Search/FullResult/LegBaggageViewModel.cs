/*
 * Extends an amenity with a piece count. InitProperties writes the amount text and takes the color
 * from the subclass rather than from IsActive.
 */
using Newtonsoft.Json;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult
{
    public abstract class LegBaggageViewModel : LegAmenityViewModel
    {
        public int Pieces { get; set; }

        [JsonIgnore]
        public string AmountText { get; protected set; }

        internal override void InitProperties()
        {
            // Zero pieces still shows "0 x"; only a negative count gives an empty text. For
            // example, 2 gives "2 x".
            AmountText = Pieces >= 0 ? $"{Pieces} x" : string.Empty;
            ForegroundColor = GetForegroundColor();
        }

        protected abstract string GetForegroundColor();
    }

    public sealed class LegCarryonBaggageViewModel : LegBaggageViewModel
    {
        protected override string GetForegroundColor()
        {
            // Zero or negative carry-on pieces get a fixed highlight color. Checked baggage in
            // that case uses GrayText instead.
            if (Pieces <= 0)
            {
                return "#FA6C7D";
            }

            return GlobalConstants.Color.TintBlue;
        }
    }

    public sealed class LegCheckedBaggageViewModel : LegBaggageViewModel
    {
        protected override string GetForegroundColor()
        {
            if (Pieces <= 0)
            {
                return GlobalConstants.Color.GrayText;
            }

            return GlobalConstants.Color.TintBlue;
        }
    }
}
