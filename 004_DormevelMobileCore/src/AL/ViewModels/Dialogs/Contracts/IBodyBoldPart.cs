/*
 * Supplies the bold part of a dialog's body description.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Dialogs.Contracts
{
    public interface IBodyBoldPart
    {
        string BodyDescriptionBoldPart { get; }
    }
}
