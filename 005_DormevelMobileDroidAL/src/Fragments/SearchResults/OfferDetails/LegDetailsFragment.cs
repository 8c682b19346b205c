/*
 * Concrete leg-details screen that adds only the continue-button binding to the shared base, with
 * the plain LegDetailsScreenViewModel.
 */
using Android.Animation;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.LegDetails;
using Dormevel.Mobile.Droid.AL.Fragments.Common;
using Dormevel.Mobile.Droid.AL.Utils;
using Microsoft.AppCenter.Crashes;
using Dormevel.Mobile.Droid.AL.Fragments.SearchResults.OfferDetails;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;
using Android.Graphics.Drawables;
using Android.Text;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.OfferDetails
{
	public class LegDetailsFragment : BaseLegDetailsFragment<LegDetailsScreenViewModel>
	{
		public static LegDetailsFragment NewInstance() => new LegDetailsFragment();

		/// <summary>
		/// Called from the base after each LegDetails rebind; it always shows the button and sets
		/// its text from BottomButtonTitle.
		/// </summary>
		protected override void BindContinueButton()
		{
			_bottomButton.Visibility = ViewStates.Visible;
			_bottomButton.Text = ViewModel.BottomButtonTitle;
		}
	}
}
