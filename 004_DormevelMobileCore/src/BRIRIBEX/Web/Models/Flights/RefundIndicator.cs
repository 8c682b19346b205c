namespace BRIRIBEX.Web.Models.Flights
{
    /// <summary> Refund ticket indicators </summary>
    public enum RefundIndicator
    {
        /// <summary>
        /// Zero is the default and means no indicator.
        /// </summary>
        UNDEFINED = 0,

        /// <summary> noREFUND=CHARGES </summary>
        NonRefundable = 1,

        /// <summary> refundPARTIAL=CHARGES </summary>
        PartiallyRefundable = 2,

        /// <summary> refundWITHOUT=CHARGES </summary>
        FullyRefundable = 3
    }
}
