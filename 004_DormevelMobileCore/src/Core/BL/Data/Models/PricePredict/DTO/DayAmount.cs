/*
 * Holds one day's price along with its confidence and advice category, and derives display text
 * and day-relative flags from them. The constructor strips the time from both dates, so the past,
 * today and forecast checks compare calendar days only.
 */
namespace Core.BL.Data.Models.PricePredict.DTO
{
    public class DayAmount
    {
        /// <summary>
        /// Since the fields are public, dates assigned after construction keep any time part; the
        /// flags call Date only on Day, not on SystemDate.
        /// </summary>
        public DayAmount(System.DateTime day, System.DateTime systemDate, decimal amount)
        {
            Day = day.Date;
            SystemDate = systemDate.Date;
            Amount = amount;
        }

        public System.DateTime Day;
        public byte Confidence;
        public System.DateTime SystemDate;
        public decimal Amount;
        public DayAdviceDescriptors AdviceDescriptor;

        [Newtonsoft.Json.JsonIgnore]
        public string AdviceDescriptorSummary
        {
            get
            {
                // Any descriptor value other than the five listed yields null.
                switch (AdviceDescriptor)
                {
                    case DayAdviceDescriptors.BuyHere:
                        return "Absolutely best price at lowest possible risk";
                    case DayAdviceDescriptors.FairPrice:
                        return "This price is an overall good deal";
                    case DayAdviceDescriptors.ModeratePrice:
                        return "This price is a good option if you missed other deals";
                    case DayAdviceDescriptors.HighPrice:
                        return "Make sure you buy on other days for better deals";
                    case DayAdviceDescriptors.WaitingTooRisky:
                        return "Price may not drop as low and limited choice of flights before imminent trip departure";
                    default: return null;
                }
            }
        }

        /// <summary>
        /// Only BuyHere counts as advised; FairPrice and every other value give false.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool IsAdviced => AdviceDescriptor == DayAdviceDescriptors.BuyHere;

        /// <summary>
        /// For the same two dates exactly one of IsForecast, IsHistorical and IsToday is true, e.g.
        /// a Day one day after SystemDate is a forecast.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool IsForecast => Day.Date > SystemDate;

        [Newtonsoft.Json.JsonIgnore]
        public bool IsHistorical => Day.Date < SystemDate;

        [Newtonsoft.Json.JsonIgnore]
        public bool IsToday => Day.Date == SystemDate;
    }
}
