/*
 * Event message carrying the URL of a loaded page, which CheckoutTracker matches against checkout
 * steps.
 */
using Dormevel.Mobile.Core.BL.EventsHub;

namespace Dormevel.Mobile.Core.AL.WebView.Models
{
    public class PageLoadedMessage : EventMessage
    {
        public string Url { get; }

        public PageLoadedMessage(string url) : base()
        {
            Url = url;
        }
    }
}
