/*
 * Describes an order note for display: its ids, type, title, date, text, viewed state, background
 * color and attachments. Text, the assistance and payment-document flags, and Attachments can be
 * set. The other members are read-only.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.OrderNotes
{
    public interface IOrderNoteViewModel
    {
        long Id { get; }
        string OrderId { get; }
        OrderNoteType NoteType { get; }
        string Title { get; }
        string Date { get; }
        string Text { get; set; }
        bool IsViewed { get; }
        string ItemBackgroundColor { get; }
        bool HasAttachments { get; }
        bool RequiresFurtherAssistance { get; set; }
        bool ContainsPaymentDocuments { get; set; }
        NoteAttachmentViewModel[] Attachments { get; set; }
    }
}
