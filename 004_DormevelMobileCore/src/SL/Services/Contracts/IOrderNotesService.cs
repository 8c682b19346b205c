/*
 * Loads an order's notes, saves a note and downloads an attachment as raw bytes; saving and
 * downloading accept a CancellationToken, while reading notes does not.
 */
using Dormevel.Mobile.Core.BL.Data.Models.OrderNotes;
using RequestPriority = Dormevel.Mobile.Core.Utils.WebClient.RequestPriority;
using System.Threading.Tasks;
using System.Threading;

namespace Dormevel.Mobile.Core.SL.Services.Contracts
{
    public interface IOrderNotesService
    {
        Task<byte[]> GetAttachment(string orderId, string attchId, RequestPriority priority, CancellationToken cancellationToken);
        Task<OrderNotesNativeApiResponse> GetNotes(string orderId, RequestPriority priority);
        Task<SaveOrderNoteNativeApiResponse> SaveNote(SaveOrderNoteNativeApiRequest orderNote, RequestPriority priority, CancellationToken cancellationToken);
    }
}
