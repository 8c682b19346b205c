/*
 * Holds the state of a schedule-change rebooking flow for one order at a time and limits how often
 * its dialog is offered. ShouldShowRebookingDialog switches the tracked order, clearing the
 * entered choices when the id changes. It then checks a per-order timestamp map, so the dialog
 * reappears only after a quiet period; AttemptFailed clears that quiet period. The entered request
 * type, flexibility and description are packed into a new request object each time
 * RebookingRequest is read.
 */
using System;
using System.Collections.Generic;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.Utils;

namespace Dormevel.Mobile.Core.BL.ScheduleChangeRebooking
{
    public class ScheduleChangeRebookingRequest
    {
        public string Flexibility { get; set; }
        public RequestType Type { get; set; }
        public string SpecialRequestDescription { get; set; }
    }

    public class ScheduleChangeRebookingWizard : IScheduleChangeRebookingWizard
    {
        #region Private Fields

        /// <summary>
        /// Records when the dialog was last considered for each order id. The map is never trimmed
        /// and is not cleared by Reset, so the quiet period survives order switches.
        /// </summary>
        private readonly Dictionary<string, DateTime> _requestedOrders;

        #endregion Private Fields

        #region Properties

        internal TimeSpan SilentPeriod => TimeSpan.FromMinutes(15);

        #endregion Properties

        #region IScheduleChangeRebookingWizard implementation

        public RequestType RequestType { get; set; }
        public string Flexibility { get; set; }
        public string RequestDescription { get; set; }
        public ScheduleChangeRebookingRequest RebookingRequest => GetRebookingRequest();
        public string OrderId { get; private set; }
        #endregion IScheduleChangeRebookingWizard implementation

        #region Constructors

        public ScheduleChangeRebookingWizard()
        {
            _requestedOrders = new Dictionary<string, DateTime>();
        }

        #endregion Constructors

        #region Methods

        public bool ShouldShowRebookingDialog(OrderViewModel order)
        {
            if (order == null)
            {
                return false;
            }

            // The id comparison ignores case, so "ab1" and "AB1" count as the same order and keep
            // the entered choices.
            if(!string.Equals(OrderId, order.OrderId, StringComparison.OrdinalIgnoreCase))
            {
                Reset();
                OrderId = order.OrderId;
            }

            // The && short-circuits: when the order does not ask for the dialog, IsItTimeToShow is
            // not called and the timestamp stays unchanged.
            return order.ShouldDisplayScheduleChangeRebookingRequiredDialog && IsItTimeToShow(OrderId);
        }

        public void AttemptFailed(string orderId)
        {
            if (string.IsNullOrEmpty(orderId))
            {
                return;
            }
            DateTime requestDate;
            // Only orders already in the map are touched. Setting MinValue makes the next
            // IsItTimeToShow see a gap far longer than SilentPeriod, so the dialog shows again at
            // once.
            if(_requestedOrders.TryGetValue(orderId, out requestDate))
            {
                _requestedOrders[orderId] = DateTime.MinValue;
            }
        }

        #endregion Methods

        #region Private

        private void Reset()
        {
            OrderId = null;
            RequestType = RequestType.UNDEFINED;
            Flexibility = null;
            RequestDescription = null;
        }

        private bool IsItTimeToShow(string orderId)
        {
            var show = true;
            DateTime requestDate;
            if(_requestedOrders.TryGetValue(orderId, out requestDate))
            {
                // Every check refreshes the timestamp, even one that returns false, so repeated
                // checks keep extending the silence. Example: a first check at 12:00 adds the
                // entry and shows; a check at 12:10 (10 minutes later) hides and stores 12:10; a
                // check at 12:30 (20 minutes later) shows.
                show = SystemTime.UtcNow - requestDate > SilentPeriod;
                _requestedOrders[orderId] = SystemTime.UtcNow;
            }
            else
            {
                _requestedOrders.Add(orderId, SystemTime.UtcNow);
            }
            return show;
        }

        /// <summary>
        /// Each read builds a new object from the current properties, so later edits do not reach
        /// an object already taken.
        /// </summary>
        private ScheduleChangeRebookingRequest GetRebookingRequest()
        {
            return new ScheduleChangeRebookingRequest
            {
                Flexibility = Flexibility,
                SpecialRequestDescription = RequestDescription,
                Type = RequestType
            };
        }
        #endregion Private
    }
}
