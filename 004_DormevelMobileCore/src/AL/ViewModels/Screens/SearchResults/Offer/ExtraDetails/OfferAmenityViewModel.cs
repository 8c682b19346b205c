/*
 * Extends an amenity row with an optional button: ShowButton is true only for a non-empty
 * ButtonTitle, and ButtonClick passes the press to the row's action resolver, doing nothing when
 * none is set.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.ExtraDetails
{
    public class OfferAmenityViewModel : AmenityViewModel
    {
        internal IOfferAmenityActionResolver ActionResolver;
        public string ButtonTitle;
        public string OverridenIconColor;

        public bool ShowButton => !string.IsNullOrEmpty(ButtonTitle);

        public bool IsOverridenColor => !string.IsNullOrEmpty(OverridenIconColor);

        public void ButtonClick()
        {
            ActionResolver?.OnClick();
        }

        #region ActionResolver

        internal interface IOfferAmenityActionResolver
        {
            void OnClick();
        }

        #endregion
    }
}
