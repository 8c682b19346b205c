/*
 * A yellow-backed card that shows a waiver model's title and a description with one bold part. For
 * date-change models it can also show a disclosure arrow. Bind fills the views from the model once
 * Init has inflated the layout. For models that implement IClickable, their OnClick is run when
 * the whole card is tapped.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.Screens;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;

namespace Dormevel.Mobile.Droid.AL.CustomUI
{
    [Register("Dormevel.Mobile.Droid.AL.CustomUI.FreeChangeView")]
    public class FreeChangeView : ConstraintLayout, View.IOnClickListener, IConfidenceBannerBinder
    {
        private ImageView Checkmark { get; set; }
        private ImageView ArrowImage { get; set; }
        private TextView Description { get; set; }
        private TextView Title { get; set; }

        private BaseWaiverModel _model;
        private Action _onClick;

        public FreeChangeView(Context context) : base(context)
        {
            Init();
        }

        public FreeChangeView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init();
        }

        public FreeChangeView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Init();
        }

        public void Bind(BaseWaiverModel model)
        {
            // A null model leaves the previous model, texts and click action in place.
            if(model == null)
                return;

            _model = model;

            Visibility = _model.Visible.GetVisibilityOrGone();
            Title.Text = _model.Title;
            // A null or empty title sets the title view to Gone instead of showing it blank.
            Title.Visibility = (!string.IsNullOrEmpty(_model.Title)).GetVisibilityOrGone();
            var description = Utils.StringUtils.SetPartOfTextBold(_model.Description, _model.DescriptionBoldPart);
            Description.TextFormatted = description;

            // Only a FreeDateChangeViewModel can show the arrow; every other waiver model hides
            // it.
            if(_model is FreeDateChangeViewModel dateModel)
                ArrowImage.Visibility = dateModel.DisclosureIndicatorVisible.GetVisibilityOrGone();
            else
                ArrowImage.Visibility = ViewStates.Gone;

            if(_model is IClickable clickable)
            {
                // The model's OnClick is stored as a delegate, and the OnClick below runs it on
                // each tap of the card.
                _onClick = clickable.OnClick;
                SetOnClickListener(this);
            }
        }

        public void OnClick(View v)
        {
            _onClick?.Invoke();
        }

        private void Init()
        {
            Inflate(Context, Resource.Layout.freebooking_content, this);

            Checkmark = FindViewById<ImageView>(Resource.Id.luggageSizeCheckmarkImage);
            ArrowImage = FindViewById<ImageView>(Resource.Id.luggageChangeArrowIcon);
            Title = FindViewById<TextView>(Resource.Id.titleTextView);
            Description = FindViewById<TextView>(Resource.Id.freebookingDescription);

            // The background is set in code after inflation, so every constructor path gets it.
            SetBackgroundResource(Resource.Drawable.yellow_background);
        }
    }
}
