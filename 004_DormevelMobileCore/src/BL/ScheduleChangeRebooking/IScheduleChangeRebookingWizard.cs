/*
 * Drives a schedule-change rebooking request. It holds the request, its type, flexibility and
 * description, and the order ID. It decides from the order whether to show the dialog, and records
 * failed attempts by order ID.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order;
using Dormevel.Mobile.Core.BL.Data.Enums;

namespace Dormevel.Mobile.Core.BL.ScheduleChangeRebooking
{
    public interface IScheduleChangeRebookingWizard
    {
        ScheduleChangeRebookingRequest RebookingRequest { get; }
        RequestType RequestType { get; set; }
        string Flexibility { get; set; }
        string RequestDescription { get; set; }
        string OrderId { get; }

        bool ShouldShowRebookingDialog(OrderViewModel orderId);
        void AttemptFailed(string orderId);
    }
}
