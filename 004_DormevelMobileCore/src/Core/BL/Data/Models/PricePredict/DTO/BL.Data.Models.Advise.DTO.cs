namespace Core.BL.Data.Models.PricePredict.DTO {
    
    /// <summary>
    /// This is the price direction the advice predicts. UNKNOWN (0) is what an unset field
    /// deserializes to.
    /// </summary>
    public enum RiseEffects {
        
        UNKNOWN = 0,
        
        Rise = 1,
        
        Remains = 2,
        
        Drop = 3,
    }
    
    public enum Statuses {
        
        UNDEFINED = 0,
        
        Incomplete = 1,
        
        Complete = 2,
        
        Error = 3,
    }

    public enum GraphTypes
    {
        /// <summary>
        /// The undefined
        /// </summary>
        UNDEFINED = 0,

        /// <summary>
        /// The short period
        /// </summary>
        Short = 1,

        /// <summary>
        /// The long period
        /// </summary>
        Long = 2,

        /// <summary>
        /// Either period, whichever series exists
        /// </summary>
        UseInterval = 3
    }

    /// <summary>
    /// This is the overall buy-or-wait advice. Values are numeric and must stay stable for
    /// serialized data.
    /// </summary>
    public enum PricePredictFareAdviceType
    {
        /// <summary>
        /// The undefined
        /// </summary>
        UNDEFINED = 0,

        /// <summary>
        /// The buy right away
        /// </summary>
        BuyNow = 1,

        /// <summary>
        /// The wait
        /// </summary>
        Wait = 2
    }

    /// <summary>
    /// The descriptors run from the best buy (1) to too risky to wait (6). Code that compares them
    /// by number relies on this order.
    /// </summary>
    public enum DayAdviceDescriptors
    {
        /// <summary>
        /// Undefined
        /// </summary>
        UNDEFINED = 0,

        /// <summary>
        /// Buy right away
        /// </summary>
        BuyHere = 1,

        /// <summary>
        /// Good to buy
        /// </summary>
        FairPrice = 2,

        /// <summary>
        /// The moderate price
        /// </summary>
        ModeratePrice = 3,

        /// <summary>
        /// The same as now
        /// </summary>
        SameAsNow = 4,
        /// <summary>
        /// The high price
        /// </summary>
        HighPrice = 5,
        /// <summary>
        /// The waiting is too risk
        /// </summary>
        WaitingTooRisky = 6
    }
}
