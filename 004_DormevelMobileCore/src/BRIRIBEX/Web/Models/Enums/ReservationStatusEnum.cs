/*
 * Defines reservation lifecycle statuses with explicit integer values and, separately,
 * schedule-change reasons as bit flags. Statuses are plain values, so a reservation holds one at a
 * time. The number ranges group them into negative cancelled, exchanged and unpurchased states,
 * positive processing stages, and two high standalone values.
 */
using System;

namespace BRIRIBEX.Web.Models.Enums
{
    public enum ReservationStatusEnum
    {
        UNDEFINED = 0,
        /// <summary>
        /// Every negative member lies between -20 and -10, so status &lt; 0 selects exactly these
        /// seven.
        /// </summary>
        NotPurchased_Preserved = -20,
        Exchanged = -15,
        Cancel_FailedByProvider = -14,
        CancelledByCustomer_RequestedVoid = -13,
        CancelledByAgent_PaymentNotReceived = -12,
        CancelledByAgent_InvalidQuotation = -11,
        Cancelled = -10,
        /// <summary>
        /// Positive stages climb from 10 to 112, mostly in blocks of tens, leaving gaps such as 28
        /// and 33 to 35.
        /// </summary>
        InCart = 10,
        PurchaseDecisionPending = 15,
        CustomerSubmitted = 20,
        CreditCardPaymentVerificationRqd = 21,
        CreditCardPaymentVerified = 22,
        CreditCardFraudSuspect = 23,
        CreditCardChargeDeclined = 24,
        PNROptimizationRequired = 25,
        PNROptimizationInProcess = 26,
        PNROptimizationSuccess = 27,
        RepricingInProcess = 29,
        PendingAgentReview = 30,
        ConsumerComplaint = 31,
        UnconfirmedService = 32,
        ScheduleChangeRebookingRequested = 36,
        ScheduleChangeInProcess = 37,
        AwaitingScheduleChangeApproval = 38,
        ScheduleChangeReissue = 39,
        AwaitingCustomerApproval = 40,
        AwaitingVerbalAuthorization = 41,
        CallbackVerbalAuthorization = 42,
        ObtainVerbalAuthorization = 43,
        AwaitingCustomerPayment = 50,
        AwaitingCustomerAlternatePayment = 51,
        RetryPayment = 52,
        AwaitingCustomerDirectDeposit = 53,
        RetryCredit = 54,
        ProcessCreditThruAccounting = 55,
        ProcessRebate = 60,
        ProcessRefund = 70,
        RefundActionRequired = 71,
        RefundCompletedClosed = 72,
        RefundWaiverPending = 73,
        ProcessRefundFailure = 74,
        RefundThroughAirline = 75,
        OnTicketingQueue = 80,
        OnInternalTicketingQueue = 81,
        OnSupplierTicketingQueue = 82,
        VoidPending = 83,
        AutoTicketingInitialized = 84,
        OnSupplierReissueQueue = 85,
        SendReissuedDocs = 89,
        ShipTravelDocs = 90,
        Completed_Closed = 100,
        CreditCardChargeback = 101,
        CreditCardChargebackFraud = 102,
        CreditCardChargebackReversed = 103,
        CreditCardChargebackPreArbitration = 104,
        CreditCardChargebackLost = 105,
        Pnr_Exchange = 110,
        PnrExchangeInProcess = 111,
        FutureTravelVoucher = 112,
        /// <summary>
        /// Archived and InProcess sit at 1000 and 1001, above every staged value.
        /// </summary>
        Archived = 1000,
        InProcess = 1001
    }

    /// <summary>
    /// Reasons occupy bits 0 to 8 and combine, for example FlightMisconnection | ExcessiveLayover =
    /// 1 + 16 = 17.
    /// </summary>
    [Flags]
    public enum ScheduleChangeReasonEnum
    {
        UNDEFINED = 0,
        FlightMisconnection = 1 << 0,
        FlightLegBroken = 1 << 1,
        FlightNumberChange = 1 << 2,
        NumberOfLegsHasChanged = 1 << 3,
        ExcessiveLayover = 1 << 4,
        MarketingCXRChange = 1 << 5,
        NumberOfSectorsHasChanged = 1 << 6,
        LegGeometryMismatch = 1 << 7,
        PassengerCountMismatch = 1 << 8
    }
}
