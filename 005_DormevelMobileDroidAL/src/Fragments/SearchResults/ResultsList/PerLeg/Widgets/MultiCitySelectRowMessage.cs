/*
 * Header row for the per-leg Mc results that shows step progress and a leg prompt. SetData stores
 * the model and fills the step counters. It builds the header as the date followed by the prompt,
 * with the prompt in bold. It then rewires the header's vertical constraints depending on whether
 * the subtitle is shown. A null model leaves the previous texts and layout untouched.
 */
using Android.Content;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Common;
using Dormevel.Mobile.Droid.AL.Utils;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.ResultsList.PerLeg.Widgets
{
    public class MultiCitySelectRowMessage : ConstraintLayout, IDataBinder<MultiCitySelectionBarViewModel>
    {
        TextView _txtCurrentStep;
        TextView _txtDivider;
        TextView _txtTotalSteps;
        TextView _txtSelectLegHeader;
        TextView _txtSelectLegSubtitle;
        ConstraintLayout _constraintLayout;

        MultiCitySelectionBarViewModel _viewModel;

        public MultiCitySelectRowMessage(Context context) : base(context)
        {
            RegisterElements();
        }

        public MultiCitySelectRowMessage(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            RegisterElements();
        }

        public MultiCitySelectRowMessage(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            RegisterElements();
        }

        public void SetData(MultiCitySelectionBarViewModel viewModel)
        {
            _viewModel = viewModel;
            if (_viewModel == null) return;

            _txtCurrentStep.Text = _viewModel.CurrentStep;
            _txtDivider.Text = _viewModel.Divider;
            _txtTotalSteps.Text = _viewModel.TotalSteps;
            // The date and the prompt are joined by a single space. SetPartOfTextBold receives the
            // prompt so that only that part is styled bold.
            var selectLeg = _viewModel.Date + " " + _viewModel.SelectLegMessage;
            SpannableStringBuilder multiCitySelectLeg = StringUtils.SetPartOfTextBold(selectLeg, _viewModel.SelectLegMessage);

            // If no spannable comes back, the plain joined string is shown without bold styling.
            if (multiCitySelectLeg != null)
                _txtSelectLegHeader.SetText(multiCitySelectLeg, TextView.BufferType.Spannable);
            else
                _txtSelectLegHeader.Text = selectLeg;

            _txtSelectLegSubtitle.Text = _viewModel.SelectLegSubMessage;
            HideShowSubMessage(_viewModel.SubMessageVisible);
        }

        void RegisterElements()
        {
            View.Inflate(this.Context, Resource.Layout.wdgt_select_row_reult_list_header, this);

            _txtCurrentStep = FindViewById<TextView>(Resource.Id.txt_current_step);
            _txtDivider = FindViewById<TextView>(Resource.Id.txt_divider);
            _txtTotalSteps = FindViewById<TextView>(Resource.Id.txt_total_steps);
            _txtSelectLegHeader = FindViewById<TextView>(Resource.Id.txt_title_selected_leg);
            _txtSelectLegSubtitle = FindViewById<TextView>(Resource.Id.txt_sub_title_selected_leg);
            _constraintLayout = FindViewById<ConstraintLayout>(Resource.Id.constraintLayout);
        }

        void HideShowSubMessage(bool subMessageVisible)
        {
            // The subtitle's visibility is set first, and then the header's vertical anchors are
            // rebuilt to match it.
            _txtSelectLegSubtitle.Visibility = subMessageVisible.GetVisibilityOrGone();
            // Cloning copies the layout's current constraints, so only the header's top and bottom
            // anchors are cleared and replaced while every other view keeps its position.
            ConstraintSet constraintSet = new ConstraintSet();
            constraintSet.Clone(_constraintLayout);
            constraintSet.Clear(Resource.Id.txt_title_selected_leg, ConstraintSet.Top);
            constraintSet.Clear(Resource.Id.txt_title_selected_leg, ConstraintSet.Bottom);

            // With a subtitle, the header spans from the parent's top to the subtitle's top, which
            // keeps the subtitle below it. Without one, both edges are pinned to the total-steps
            // text, which centres the header vertically on that view.
            if (subMessageVisible)
            {
                constraintSet.Connect(Resource.Id.txt_title_selected_leg, ConstraintSet.Top, Resource.Id.constraintLayout, ConstraintSet.Top);
                constraintSet.Connect(Resource.Id.txt_title_selected_leg, ConstraintSet.Bottom, Resource.Id.txt_sub_title_selected_leg, ConstraintSet.Top);
            }
            else
            {
                constraintSet.Connect(Resource.Id.txt_title_selected_leg, ConstraintSet.Top, Resource.Id.txt_total_steps, ConstraintSet.Top);
                constraintSet.Connect(Resource.Id.txt_title_selected_leg, ConstraintSet.Bottom, Resource.Id.txt_total_steps, ConstraintSet.Bottom);
            }
            // ApplyTo writes the edited constraints back to the layout, and RequestLayout then
            // asks for a new measure and layout pass.
            constraintSet.ApplyTo(_constraintLayout);
            this.RequestLayout();
        }
    }
}
