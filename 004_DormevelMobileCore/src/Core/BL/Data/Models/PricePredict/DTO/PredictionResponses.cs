/*
 * Shapes a price-prediction response. It is made of a FlightDatePair with its short and long
 * predictions, advice texts, and a config that holds negligible-change thresholds and confidence
 * cut-offs for the short and long horizons. The members are public fields and properties that a
 * JSON serializer such as Json.NET maps by name; NoAdvice is the only one given an explicit JSON
 * name.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Core.BL.Data.Models.PricePredict.DTO
{
    public class FlightDatePair
    {
        public string CurrencyId;
        public DateTime DepartDate;
        public DateTime? ReturnDate;
        public Statuses Status;
        public string TravelDates;
        public RiseEffects RiseEffect;
        public int Period;
        public decimal RiseByAmount;
        public decimal NextWeekAmount;
        public GraphTypes AdviceBasedOn;
        public ShortPrediction Short;
        public LongPrediction Long;
        /// <summary>
        /// Read and written under the JSON name noAdvice.
        /// </summary>
        [JsonProperty("noAdvice")]
        public bool NoAdvice;

        /// <summary>
        /// Nullable, so it stays null when no track id is given.
        /// </summary>
        public Guid? GdsTrackId;
    }

    public class PredictionAdviceNativeApiResponse
    {
        public string FareAdvice;
        public int FareAdviceType;
        public string FareDescription;
        public string LongTermOutlook;
        public Dictionary<int, string> ConfidenceNotes;
    }

    public class PricePredictionNativeApiResponse
    {
        public FlightDatePair FlightDatePair;
        public PredictionConfigNativeApiModel Config;
        public PredictionAdviceNativeApiResponse Advices;
    }

    public class PredictionConfidenceConfigNativeApiModel
    {
        public PredictionConfienceCategoriesNativeApiModel Short { get; set; }
        public PredictionConfienceCategoriesNativeApiModel Long { get; set; }
    }

    public class PredictionConfigNativeApiModel
    {
        public decimal NegligibleFareChangeAmountUSD { get; set; }
        public decimal NegligibleFareChangeRate { get; set; }
        public PredictionConfidenceConfigNativeApiModel Confidence { get; set; }
    }

    public class PredictionConfienceCategoriesNativeApiModel
    {
        /// <summary>
        /// High, Moderate and Fair are plain integers; no order between them is enforced here.
        /// </summary>
        public int High { get; set; }
        public int Moderate { get; set; }
        public int Fair { get; set; }
    }
}
