/*
 * Two banner views for entry rules, each of which inflates a layout and fills it from a view
 * model. BulletTextView shows one content line and bolds the model's marked part when there is
 * one. EntryRulesBannerView shows a title, a subtitle and learn-more text. It hides itself and its
 * inner container when the model is not visible, and it passes taps on to the model's OnClick.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.Screens;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;

namespace Dormevel.Mobile.Droid.AL.CustomUI
{
    public class BulletTextView : LinearLayout
    {
        public ImageView Bullet { get; private set; }
        public TextView Title { get; private set; }

        public BulletTextView(Context context) : base(context)
        {
            Init();
        }

        public BulletTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init();
        }

        public BulletTextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Init();
        }

        private void Init()
        {
            Inflate(Context, Resource.Layout.bullet_text_view, this);

            Title = FindViewById<TextView>(Resource.Id.titleTextView);
            Bullet = FindViewById<ImageView>(Resource.Id.bullet);
        }

        public void Bind(ContentLine model)
        {
            if(model.HasBoldPart)
                Title.TextFormatted = Utils.StringUtils.SetPartOfTextBold(model.Text, model.BoldText);
            else
                Title.Text = model.Text;
        }
    }

    [Register("Dormevel.Mobile.Droid.AL.CustomUI.EntryRulesBannerView")]
    public class EntryRulesBannerView : LinearLayout, View.IOnClickListener
    {
        public ImageView WarningIcon { get; private set; }

        public TextView Title { get; private set; }

        public TextView Subtitle { get; private set; }

        public TextView TxtLearnMore { get; private set; }

        private EntryRulesBannerViewModel _model;

        private ConstraintLayout _container;

        public EntryRulesBannerView(Context context) : base(context)
        {
            Init();
        }

        public EntryRulesBannerView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init();
        }

        public EntryRulesBannerView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Init();
        }

        /// <summary>
        /// A null model is stored before the check, so later taps do nothing, but the current
        /// visibility and texts stay as they were.
        /// </summary>
        public void Bind(EntryRulesBannerViewModel model)
        {
            _model = model;
            if(_model == null)
                return;

            Visibility = _model.Visible.GetVisibilityOrGone();
            // The inner container gets the same visibility as the banner, so a gone banner also
            // has a gone container.
            _container.Visibility = Visibility;

            // A hidden banner keeps its old texts and gets no click listener in this call.
            if(!_model.Visible)
                return;

            Title.Text = _model.Title;
            Subtitle.Text = _model.Subtitle;
            TxtLearnMore.Text = _model.LearnMore;
            // The whole banner is the click target. OnClick reads _model at the moment of the tap,
            // so rebinding changes what a tap calls.
            SetOnClickListener(this);
        }

        public void OnClick(View v)
        {
            _model?.OnClick();
        }

        private void Init()
        {
            Inflate(Context, Resource.Layout.entry_rules_banner, this);
            _container = FindViewById<ConstraintLayout>(Resource.Id.container);
            WarningIcon = FindViewById<ImageView>(Resource.Id.iconImageView);
            Title = FindViewById<TextView>(Resource.Id.titleTextView);
            Subtitle = FindViewById<TextView>(Resource.Id.subtitleTextView);
            TxtLearnMore = FindViewById<TextView>(Resource.Id.learnMoreTextView);
        }
    }
}
