/*
 * Inflates a banner with a checkmark, title and description and fills it from a BaseWaiverModel.
 * Bind applies the model's visibility to both this view and its inner container, sets the title,
 * and bolds part of the description. A tap on the banner is forwarded to the model when it
 * implements IClickable.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.Screens;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;

namespace Dormevel.Mobile.Droid.AL.CustomUI
{
    [Register("Dormevel.Mobile.Droid.AL.CustomUI.ConfidenceView")]
    public class ConfidenceView : LinearLayout, View.IOnClickListener, IConfidenceBannerBinder
    {
        public ImageView Checkmark { get; private set; }
        public TextView Title { get; private set; }
        public TextView Description { get; private set; }

        private BaseWaiverModel _model;
        private ConstraintLayout _container;

        public ConfidenceView(Context context) : base(context) { Init(); }
        public ConfidenceView(Context context, IAttributeSet attrs) : base(context, attrs) { Init(); }
        public ConfidenceView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { Init(); }

        /// <summary>
        /// A null model is stored but the views keep whatever they showed before.
        /// </summary>
        public void Bind(BaseWaiverModel model)
        {
            _model = model;
            if (_model == null) return;

            // The container copies the outer visibility so both hide together.
            Visibility = _model.Visible.GetVisibilityOrGone();
            _container.Visibility = Visibility;

            Title.Text = _model.Title;

            // Builds the description with the model's DescriptionBoldPart shown in bold.
            var spanableString = Utils.StringUtils.SetPartOfTextBold(_model.Description, _model.DescriptionBoldPart);
            Description.TextFormatted = spanableString;
        }

        /// <summary>
        /// Models that are not IClickable, or a null model, make the tap do nothing.
        /// </summary>
        public void OnClick(View v)
        {
            (_model as IClickable)?.OnClick();
        }

        private void Init()
        {
            // Inflates with this as the root, so the layout's views become children of this
            // LinearLayout.
            Inflate(Context, Resource.Layout.AL_onboarding_confidence_layout, this);
            _container = FindViewById<ConstraintLayout>(Resource.Id.confidence_container);
            Checkmark = FindViewById<ImageView>(Resource.Id.checkmark);
            Title = FindViewById<TextView>(Resource.Id.title);
            Description = FindViewById<TextView>(Resource.Id.description);

            SetOnClickListener(this);
        }
    }
}
