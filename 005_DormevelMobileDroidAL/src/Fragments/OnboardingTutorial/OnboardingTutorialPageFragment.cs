/*
 * Shows one tutorial page: a drawable looked up by the model's image file name, the Next button
 * title, and an arrow that is hidden on the last page. A Next tap invokes the action supplied by
 * the adapter. The model and action arrive through `NewInstance` or `SetPage`. `SetupPage` applies
 * them once both the model and the view exist, whichever comes last.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.Tutorial.Onboarding.Pages;
using Dormevel.Mobile.Droid.AL.Fragments.Common;
using Dormevel.Mobile.Droid.AL.Utils;
using Dormevel.Mobile.Droid.AL.Utils.Enums;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;
using MivaLinButton = Android.Widget.Button;

namespace Dormevel.Mobile.Droid.AL.Fragments.OnboardingTutorial
{
   public class OnboardingTutorialPageFragment : BaseFragment
   {
      private ImageView _imgPage;
      private ImageView _imgArrow;
      private MivaLinButton _btnNext;

      private Action _nextPageAction;

      private ImageTutorialViewModel _viewModel;

      public static OnboardingTutorialPageFragment NewInstance(ImageTutorialViewModel model, Action nextPageAction)
      {
         var fragment = new OnboardingTutorialPageFragment();

         // These fields are not saved in a Bundle. A fragment the system recreates has them null
         // until the adapter hands them back through SetPage.
         fragment._viewModel = model;
         fragment._nextPageAction = nextPageAction;

         return fragment;
      }

      /// <summary>
      /// If the view already exists the page is redrawn now; otherwise `OnViewCreated` applies the
      /// values later.
      /// </summary>
      public void SetPage(ImageTutorialViewModel model, Action nextPageAction)
      {
         _viewModel = model;
         _nextPageAction = nextPageAction;

         if (View != null)
            SetupPage();
      }

      public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
      {
         return inflater.Inflate(
            Resource.Layout.tutorial_onboarding_page, container, false);
      }

      public override void OnViewCreated(View view, Bundle savedInstanceState)
      {
         base.OnViewCreated(view, savedInstanceState);

         RegisterElements();
         RegisterEvents();
         SetupPage();
      }

      public override void OnDestroyView()
      {
         base.OnDestroyView();

         UnregisterEvents();
      }

      #region Private

      private void RegisterElements()
      {
         _imgPage = View.FindViewById<ImageView>(Resource.Id.imgPage);
         _imgArrow = View.FindViewById<ImageView>(Resource.Id.imgArrow);
         _btnNext = View.FindViewById<MivaLinButton>(Resource.Id.btnNext);
      }

      /// <summary>
      /// The handler is added in `OnViewCreated` and removed in `OnDestroyView`, so each view
      /// instance carries one handler.
      /// </summary>
      private void RegisterEvents()
      {
         _btnNext.Click += NextButtonClick;
      }

      private void UnregisterEvents()
      {
         _btnNext.Click -= NextButtonClick;
      }

      /// <summary>
      /// Returns while a recreated fragment still has no model from `SetPage`.
      /// </summary>
      private void SetupPage()
      {
         if (_viewModel == null )
            return;

         _btnNext.Text = _viewModel.NextButtonTitle;

         // While detached there is no `Activity` to resolve the drawable with, so the image is
         // skipped but the title and arrow are still set.
         if (Activity != null)
            _imgPage.SetImageResource(ResourceUtils.GetResourceIdByName(Activity, _viewModel.ImageFilename, ResourceType.Drawable));

         _imgArrow.Visibility = (!_viewModel.LastPage).GetVisibilityOrGone();
      }

      #endregion Private

      #region Events

      private void NextButtonClick(object sender, EventArgs e)
      {
         // Before `SetPage` delivers an action, a tap does nothing.
         _nextPageAction?.Invoke();
      }

      #endregion Events
   }
}
