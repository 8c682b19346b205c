/*
 * Navigation parameters for order notes screens. A base class holds the order ID and turns itself
 * into JSON in ToString. A list variant adds a force-update flag, and a single-note variant adds
 * the note ID.
 */
using Newtonsoft.Json;

namespace Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams
{
    public class BaseNotesNavigationParameters
    {
        public string OrderId { get; set; }

        protected BaseNotesNavigationParameters(string orderId, bool forceUpdateOnStart = false)
        {
            OrderId = orderId;
        }

        /// <summary>
        /// Json.NET serialises the runtime type, so the properties of the derived classes, such as
        /// NoteId and ForceUpdateOnStart, appear in the result.
        /// </summary>
        public override string ToString()
        {
            var result = JsonConvert.SerializeObject(this);
            return result;
        }
    }

    public sealed class OrderNotesNavigationParameters : BaseNotesNavigationParameters
    {
        public bool ForceUpdateOnStart {get; set;}

        public OrderNotesNavigationParameters(string orderId, bool forceUpdateOnStart = false) : base(orderId)
        {
            ForceUpdateOnStart = forceUpdateOnStart;
        }
    }

    public sealed class OrderNoteNavigationParameter : BaseNotesNavigationParameters
    {
        public long NoteId { get; set; }

        public OrderNoteNavigationParameter(long noteId, string orderId) : base(orderId)
        {
            NoteId = noteId;
        }
    }
}
