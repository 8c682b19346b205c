/*
 * Icon kind for offer detail errors; Undefined is zero.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Dialogs.OfferDetails
{
    public enum ErrorIconType
    {
        Undefined = 0,

        Star = 1,

        Attention = 2,

        Error = 3,

        WiFi = 4
    }
}
