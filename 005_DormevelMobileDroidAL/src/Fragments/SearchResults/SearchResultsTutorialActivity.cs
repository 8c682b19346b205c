/*
 * Shows a full-screen, dialog-themed tutorial for the price alert button and returns a result: Ok
 * when that button is tapped, Canceled when the close icon or the background is tapped. The
 * caller's intent extras choose the active or inactive icon and the tip text. Back presses are
 * swallowed, so one of those taps is the only way out.
 */
using Android.App;
using Android.OS;
using Android.Views;
using AndroidX.ConstraintLayout.Widget;
using Dormevel.Mobile.Droid.AL.Fragments.Utils.InsetAppliers;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;
using System;
using static Dormevel.Mobile.Droid.AppConstants;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults
{
    [Activity(Label = "SearchResultsTutorialActivity", Theme = "@style/DialogActivity")]
    public class SearchResultsTutorialActivity : Activity
    {
        private Android.Widget.ImageButton _btnNotify;
        private Android.Widget.TextView _txtTutorialTip;
        private ConstraintLayout _backgroundNotify;
        private Android.Widget.ImageView _btnClose;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Window features must be requested before content is set, so this comes ahead of
            // base.OnCreate and SetContentView.
            RequestWindowFeature(WindowFeatures.ActivityTransitions);
            base.OnCreate(savedInstanceState);

            Window.SetWindowToFullScreen();
            // Fades in on entry; Finish applies the matching fade-out on exit.
            OverridePendingTransition(Android.Resource.Animation.FadeIn, Android.Resource.Animation.FadeOut);

            SetContentView(Resource.Layout.layout_notifyme_tutorial);

            RegisterElements();
            RegisterEvents();

            if (Intent != null)
            {
                // A missing IsActive extra defaults to false, which shows the inactive icon.
                _btnNotify.SetImageResource(Intent.GetBooleanExtra(ExtrasId.NotifyMeTutorial.IsActiveKey, false) ? Resource.Drawable.ic_pricealert_active : Resource.Drawable.ic_pricealert_inactive);
                _txtTutorialTip.Text = Intent.GetStringExtra(ExtrasId.NotifyMeTutorial.TutorialDescriptionKey);
            }

            _btnClose.SetColorFilter(AL.Utils.ColorUtils.GetColorFromResources(this, Resource.Color.dark_grey));
            
            var rootNotifyMeLayout = FindViewById(Resource.Id.backgroundNotify);
            // Window insets for the root layout go through InsetApplier; RequestApplyInsets asks
            // for a new pass so the listener runs at least once.
            rootNotifyMeLayout.SetOnApplyWindowInsetsListener(
                new InsetApplier(rootNotifyMeLayout, InsetApplier.OffsetType.None, InsetApplier.OffsetType.Padding));
            rootNotifyMeLayout.RequestApplyInsets();
        }

        protected override void OnDestroy()
        {
            // Handlers added in RegisterEvents are removed before the base teardown.
            UnegisterEvents();
            base.OnDestroy();
        }

        /// <summary>
        /// Left empty so that Back does not close the tutorial.
        /// </summary>
        public override void OnBackPressed()
        {
        }

        public override void Finish()
        {
            base.Finish();
            // Called after base.Finish, so the exit uses a fade-out with no enter animation.
            OverridePendingTransition(0, Android.Resource.Animation.FadeOut);
        }

        private void RegisterElements()
        {
            _backgroundNotify = FindViewById<ConstraintLayout>(Resource.Id.backgroundNotify);
            _btnNotify = FindViewById<Android.Widget.ImageButton>(Resource.Id.btnTutorialNotify);
            _txtTutorialTip = FindViewById<Android.Widget.TextView>(Resource.Id.txtTutorialTip);
            _btnClose = FindViewById<Android.Widget.ImageView>(Resource.Id.btnClose);
        }

        private void RegisterEvents()
        {
            _btnNotify.Click += this.OnNotifyMeBtnClick;
            _btnClose.Click += this.OnClosableAreaClick;
            _backgroundNotify.Click += this.OnClosableAreaClick;
        }

        private void UnegisterEvents()
        {
            _btnNotify.Click -= this.OnNotifyMeBtnClick;
            _btnClose.Click -= this.OnClosableAreaClick;
            _backgroundNotify.Click -= this.OnClosableAreaClick;
        }

        private void OnNotifyMeBtnClick(object sender, System.EventArgs e)
        {
            this.ClickHandler(Result.Ok);
        }

        private void OnClosableAreaClick(object sender, System.EventArgs e)
        {
            this.ClickHandler(Result.Canceled);
        }

        private void ClickHandler(Result result)
        {
            // An empty Intent is sent with the result before closing.
            SetResult(result, new Android.Content.Intent());
            Finish();
        }
    }
}
