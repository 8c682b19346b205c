/*
 * Offer tag style: a plain tag, a sale tag, or a savings tag.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer
{
    public enum TagType
    {
        OnlyTag,
        Sale,
        Save
    }
}
