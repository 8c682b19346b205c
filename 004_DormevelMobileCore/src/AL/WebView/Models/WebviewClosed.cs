/*
 * Message without data that signals a closed web view; CheckoutTracker resets and unsubscribes
 * when it receives one.
 */
using Dormevel.Mobile.Core.BL.EventsHub;

namespace Dormevel.Mobile.Core.AL.WebView.Models
{
    public class WebviewClosed : EventMessage
    {
        public WebviewClosed()
        {
            
        }
    }
}
