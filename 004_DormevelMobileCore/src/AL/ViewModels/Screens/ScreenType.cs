/*
 * Screen kinds, most of which are mapped to an icon resource name through ResourceFileName.
 * MyTrips and OrderNotes share ic_empty_tickets, while Undefined and LoginRequired have no icon
 * attribute.
 */
using Dormevel.Mobile.Core.Utils.CommonAttributes;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens
{
    public enum ScreenType
    {
        Undefined,

        [ResourceFileName("ic_bell_empty")]
        MyFeed,

        [ResourceFileName("ic_empty_plane")]
        MySearches,

        [ResourceFileName("ic_empty_tickets")]
        MyTrips,

        [ResourceFileName("ic_empty_tickets")]
        OrderNotes,

        [ResourceFileName("ic_empty_star")]
        Favorites,

        LoginRequired
    }
}
