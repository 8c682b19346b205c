/*
 * Offer warning dialog that inherits all of WarningFragment's layout and behavior, and picks its
 * header icon from the view model's WarningType through IconsResolver.
 */
using Android.Graphics.Drawables;
using AndroidX.Core.Content;
using Dormevel.Mobile.Core.AL.ViewModels.Dialogs.OfferDetails;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.OfferDetails.Dialogs
{
    public class OfferWarningFragment : WarningFragment<WarningOfferAlertViewModel>
    {
        #region Methods

        public override Drawable GetTitleIcon()
        {
            return ContextCompat.GetDrawable(Activity, IconsResolver.GetIcon(ViewModel.WarningType));
        }

        #endregion
    }
}
