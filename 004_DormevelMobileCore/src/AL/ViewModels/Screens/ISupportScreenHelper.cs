namespace Dormevel.Mobile.Core.AL.ViewModels.Screens
{
    /// <summary>
    /// This navigates to trip details for the order and its owner type.
    /// </summary>
    public interface ISupportScreenHelper
    {
        /// <summary>
        /// Navigates to Trip Details page, for details look at NavigateToTripDetailAction implementation
        /// </summary>
        /// <param name="orderId">Specified order id</param>
        /// <param name="ownerType">Specified owner type of the order</param>
        void NavigateToTripDetails(string orderId, BL.Data.Enums.OwnerTypeEnum ownerType);
    }
}
