/*
 * Full-screen, dialog-themed activity that shows a tutorial tip next to a copy of the favourite
 * button and returns the user's choice to its caller. The caller passes the tip text and two flags
 * as intent extras; the flags choose the heart or star icon and the star's tint. Tapping the
 * favourite button, the close button or background, or "got it" each sets Result.Ok with a
 * distinct result code extra and finishes with a fade. Back presses are ignored. Click handlers
 * are attached after the views are found and detached in OnDestroy.
 */
using System;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;

using AndroidX.ConstraintLayout.Widget;
using AndroidX.Core.Content;

using Dormevel.Mobile.Core;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Droid.AL.Utils;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.OfferDetails
{
    [Activity(Label = nameof(FavoritesTutorialActivity), Theme = "@style/DialogActivity")]
    public class FavoritesTutorialActivity : Activity
    {
        private ImageButton _btnFavorite;
        private TextView _txtTutorialTip;
        private ConstraintLayout _container;
        private ImageView _btnClose;
        private Button _btnGotIt;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Window features must be requested before content is added, so this precedes
            // SetContentView.
            RequestWindowFeature(WindowFeatures.ActivityTransitions);

            base.OnCreate(savedInstanceState);

            Window.SetWindowToFullScreen();
            // The activity opens with a fade-in over a fading-out caller instead of the default
            // transition.
            OverridePendingTransition(Android.Resource.Animation.FadeIn, Android.Resource.Animation.FadeOut);
            SetContentView(Resource.Layout.activity_favorites_tutorial);

            RegisterElements();
            RegisterEvents();

            // Without an intent, the tip keeps its layout text and the button keeps its layout
            // image.
            if (Intent != null)
            {
                _txtTutorialTip.Text = Intent.GetStringExtra(AppConstants.ExtrasId.FavoritesTutorial.DescriptionKey);
                var valueTagExists = Intent.GetBooleanExtra(AppConstants.ExtrasId.FavoritesTutorial.ValueTagExistsKey, false);
                var isFavorite = Intent.GetBooleanExtra(AppConstants.ExtrasId.FavoritesTutorial.IsFavoriteKey, false);
                BindFavoriteMenuItem(isFavorite, valueTagExists);
            }

            _btnGotIt.Text = AppStrings.Message_GotIt;
            _btnClose.SetColorFilter(ColorUtils.GetColorFromResources(this, Resource.Color.MediumGray));
        }

        protected override void OnDestroy()
        {
            UnegisterEvents();
            base.OnDestroy();
        }

        /// <summary>
        /// Back does nothing, so the activity can be left only through the buttons or the
        /// background, each of which returns a result.
        /// </summary>
        public override void OnBackPressed()
        {
            // Block back button
        }

        public override void Finish()
        {
            base.Finish();
            // Called after base.Finish so the closing animation fades this activity out with no
            // enter animation for the screen beneath.
            OverridePendingTransition(0, Android.Resource.Animation.FadeOut);
        }

        /// <summary>
        /// A favourite shows the heart drawable untinted. Otherwise the star is shown, tinted white
        /// when a value tag exists and blue when it does not.
        /// </summary>
        private void BindFavoriteMenuItem(bool isFavorite, bool valueTagExists)
        {
            Drawable icon;
            if (isFavorite)
            {
                icon = ContextCompat.GetDrawable(Application.Context, Resource.Drawable.heart_like);
            }
            else
            {
                icon = ContextCompat.GetDrawable(Application.Context, Resource.Drawable.favorites_star);
                var color = valueTagExists ? Color.White : Color.ParseColor(GlobalConstants.Color.Blue);
                DrawableUtils.SetColorFilterCompatIn(icon, color);
            }
            _btnFavorite.SetImageDrawable(icon);
        }

        private void RegisterElements()
        {
            _container = FindViewById<ConstraintLayout>(Resource.Id.cl_ftut_container);
            _btnFavorite = FindViewById<ImageButton>(Resource.Id.btn_ftut_favorite);
            _txtTutorialTip = FindViewById<TextView>(Resource.Id.txt_ftut_tip);
            _btnClose = FindViewById<ImageView>(Resource.Id.btn_ftut_close);
            _btnGotIt = FindViewById<Button>(Resource.Id.btn_ftut_got_it);
        }

        private void RegisterEvents()
        {
            _btnFavorite.Click += OnFavoriteButtonClick;
            _btnClose.Click += OnClosableAreaClick;
            // Tapping the background counts as skipping, the same as the close button.
            _container.Click += OnClosableAreaClick;
            _btnGotIt.Click += OnGotItButtonClick;
        }

        private void UnegisterEvents()
        {
            _btnFavorite.Click -= OnFavoriteButtonClick;
            _btnClose.Click -= OnClosableAreaClick;
            _container.Click -= OnClosableAreaClick;
            _btnGotIt.Click -= OnGotItButtonClick;
        }

        private void OnFavoriteButtonClick(object sender, EventArgs e)
        {
            ClickHandler(AppConstants.ResultCodes.FavoritesTutorial.FavoriteAction);
        }

        private void OnClosableAreaClick(object sender, EventArgs e)
        {
            ClickHandler(AppConstants.ResultCodes.FavoritesTutorial.Skipped);
        }

        private void OnGotItButtonClick(object sender, EventArgs e)
        {
            ClickHandler(AppConstants.ResultCodes.FavoritesTutorial.Confirmed);
        }

        /// <summary>
        /// Every exit reports Result.Ok; the caller tells the actions apart by the integer enum
        /// value stored under TutorialResultKey.
        /// </summary>
        private void ClickHandler(AppConstants.ResultCodes.FavoritesTutorial result)
        {
            var intent = new Intent();
            intent.PutExtra(AppConstants.ExtrasId.FavoritesTutorial.TutorialResultKey, (int)result);
            SetResult(Result.Ok, intent);

            Finish();
        }
    }
}
