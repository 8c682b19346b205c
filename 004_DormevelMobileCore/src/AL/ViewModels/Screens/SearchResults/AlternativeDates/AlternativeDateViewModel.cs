/*
 * Holds one day cell of the alternative-dates calendar: its date, price, price kind and selection
 * state, plus display strings derived from them. DayOfWeekShort and DayNumber are computed on
 * first read and cached, so changing Date later does not update them. PriceFormatted and
 * PriceTextColor are recomputed on every read.
 */
using System;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Common;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using Dormevel.Mobile.Core.Utils.Extentions;
using Newtonsoft.Json;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.AlternativeDates
{
    public class AlternativeDateViewModel
    {
        internal DateTime Date;
        internal PriceModel Price;
        internal PriceKind PriceKind;
        public SelectionKind SelectionKind;
        
        private string _dayOfWeekShort;
        private string _dayNumber;

        /// <summary>
        /// Keeps only the first character of the culture's abbreviated day name, so "Mon" becomes
        /// "M".
        /// </summary>
        public string DayOfWeekShort => _dayOfWeekShort ?? (_dayOfWeekShort = Date.ToString("ddd").Substring(0, 1));
        public string DayNumber => _dayNumber ?? (_dayNumber = Date.Day.ToString());

        public string PriceFormatted
        {
            get
            {
                // A missing or non-positive amount gives an empty string. This is the same test
                // AlternativeDatesViewModel.IsDisabled uses, so disabled days show no price.
                return Price == null || Price.AmountValue <= decimal.Zero ? string.Empty : Price.AmountValue.ToMoneyString(Price.Currency, true, true);
            }
        }

        public string PriceTextColor => GetPriceColor();
        
        public override string ToString()
        {
            // Newtonsoft serializes only public members by default, so the internal Date, Price
            // and PriceKind fields are left out of this text.
            return JsonConvert.SerializeObject(this);
        }

        /// <summary>
        /// Lowest prices show green, intermediate orange, and Max or any other kind the fixed
        /// default color.
        /// </summary>
        private string GetPriceColor()
        {
            switch (PriceKind)
            {
                case PriceKind.Min:
                    return GlobalConstants.Color.GreenPredictionChart;
                case PriceKind.Intermediate:
                    return GlobalConstants.Color.Orange;
                case PriceKind.Max:
                default:
                    return "#FA6C7D";
            }
        }
    }
}
