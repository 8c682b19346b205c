/*
 * Names three restore screen variants: pin, password and email.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Screens
{
    public enum RestoreScreen
    {
        pin,
        password,
        email
    }
}
