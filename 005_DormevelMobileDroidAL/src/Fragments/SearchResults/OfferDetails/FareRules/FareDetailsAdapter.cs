/*
 * Adapter for the fare details list. Each row shows an airline logo (or the airline code when no
 * logo drawable is found), the airline name, and a container of rule views that is rebuilt on
 * every bind. Rows expand and collapse through a per-position flag array; SetContent recreates it,
 * all false, for each new data set. The view holder reports taps on its expand button to
 * ToggleDetails, which flips the flag for that row and redraws.
 */
using System.Collections.Generic;
using System.Linq;

using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;

using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.FareRules;
using Dormevel.Mobile.Droid.AL.Utils;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;

using static AndroidX.RecyclerView.Widget.RecyclerView;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.OfferDetails.FareRules
{
    public class FareDetailsAdapter : Adapter
    {
        private List<FareDatailsItemViewModel> _fareDetails;
        /// <summary>
        /// One flag per row, indexed by position; true means the rules container and bottom divider
        /// are shown.
        /// </summary>
        private bool[] _expandedStates;

        public FareDetailsAdapter()
        {
            _fareDetails = new List<FareDatailsItemViewModel>();
        }

        public void SetContent(List<FareDatailsItemViewModel> fareDetails)
        {
            _fareDetails.Clear();

            if (fareDetails != null)
            {
                _fareDetails.AddRange(fareDetails);
                // A new array starts every row collapsed, including rows that were open before the
                // content changed.
                _expandedStates = new bool[_fareDetails.Count];
            }

            NotifyDataSetChanged();
        }

        public override int ItemCount => _fareDetails.Count;


        public override void OnBindViewHolder(ViewHolder holder, int position)
        {
            var viewHolder = holder as FareDetailsViewHolder;

            var viewModel = _fareDetails.ElementAtOrDefault(position);
            if (viewModel == null || viewHolder == null) return;

            var iconResId = ResourceUtils.GetResourceIdByName(holder.ItemView.Context, viewModel.IconName, AL.Utils.Enums.ResourceType.Drawable);
            // A positive id means a drawable named IconName exists: the logo is shown and the code
            // text is blanked. Otherwise the image is cleared with id 0 and AirlineCode is shown
            // instead.
            viewHolder.ImgAirlineLogo.SetImageResource(iconResId > 0 ? iconResId : 0);
            viewHolder.TxtAirlineCode.Text = iconResId > 0 ? string.Empty : viewModel.AirlineCode;
            viewHolder.TxtAirlineName.Text = viewModel.AirlineName;

            PutRuleViews(viewHolder, viewModel);
            SetExpandedState(viewHolder, _expandedStates[holder.LayoutPosition]);
        }

        public override ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.item_fare_details, parent, false);
            // Each holder gets ToggleDetails so it can report its own expand taps back to the
            // adapter.
            return new FareDetailsViewHolder(view, ToggleDetails);
        }

        private void PutRuleViews(FareDetailsViewHolder holder, FareDatailsItemViewModel viewModel)
        {
            // Holders are recycled, so the container is cleared before views are added; otherwise
            // rules from a previously bound row would remain. The auxiliary block is always added
            // first, followed by one item_fare_rule view per rule.
            holder.RulesContainer.RemoveAllViews();
            AddAuxiliaryRuleView(holder, viewModel?.AuxiliaryViewModel);

            if (viewModel?.Rules == null) return;

            for (int i = 0; i < viewModel.Rules.Count; i++)
            {
                var rule = viewModel.Rules[i];

                var ruleView = LayoutInflater.From(holder.ItemView.Context).Inflate(Resource.Layout.item_fare_rule, holder.RulesContainer, false);
                var txtItemTitle = ruleView.FindViewById<TextView>(Resource.Id.txt_pageTitle);
                var txtItemDetails = ruleView.FindViewById<TextView>(Resource.Id.txt_item_rule_details);

                txtItemTitle.Text = rule.TitleText;
                txtItemDetails.Text = rule.DescriptionText;

                holder.RulesContainer.AddView(ruleView);
            }
        }

        private void AddAuxiliaryRuleView(FareDetailsViewHolder holder, FareRulesAuxiliaryViewModel viewModel)
        {
            if (viewModel == null) return;

            var auxiliaryRuleView = LayoutInflater.From(holder.ItemView.Context).Inflate(Resource.Layout.item_fare_auxiliary_rule, holder.RulesContainer, false);

            var txtTravelRouteTitle = auxiliaryRuleView.FindViewById<TextView>(Resource.Id.txt_item_travelroute_title);
            var txtTravelRouteVaues = auxiliaryRuleView.FindViewById<TextView>(Resource.Id.txt_item_travelroute_values);
            var txtFareBasisTitle = auxiliaryRuleView.FindViewById<TextView>(Resource.Id.txt_item_farebasis_title);
            var txtFareBasisValue = auxiliaryRuleView.FindViewById<TextView>(Resource.Id.txt_item_farebasis_value);
            var txtBookingCodetTitle = auxiliaryRuleView.FindViewById<TextView>(Resource.Id.txt_item_bookingCode_title);
            var txtBookingCodeValue = auxiliaryRuleView.FindViewById<TextView>(Resource.Id.txt_item_bookingCode_value);

            txtTravelRouteTitle.Text = viewModel.TravelRouteLabel;
            txtFareBasisTitle.Text = viewModel.FareBasisLabel;
            txtFareBasisValue.Text = viewModel.FareBasisValue;
            txtBookingCodetTitle.Text = viewModel.BookingCodeLabel;
            txtBookingCodeValue.Text = viewModel.BookingCodeValue;

            // Route parts are joined with no separator and styled alternately bold and normal. For
            // ["LHR", " - ", "JFK"], the text is "LHR - JFK": range 0–3 is bold, 3–6 normal, and
            // 6–9 bold. A null or empty list leaves the values text as the freshly inflated layout
            // sets it.
            if (viewModel.TravelRouteValue != null && viewModel.TravelRouteValue.Count > 0)
            {
                var stringBuilder = new System.Text.StringBuilder();
                foreach (var travelRoute in viewModel.TravelRouteValue)
                    stringBuilder.Append(travelRoute);

                var mainText = stringBuilder.ToString();
                var spannableString = new SpannableString(mainText);

                var isBold = true;
                foreach (string text in viewModel.TravelRouteValue)
                {
                    int startIndex = mainText.IndexOf(text, System.StringComparison.Ordinal);
                    var typeface = isBold ? TypefaceStyle.Bold : TypefaceStyle.Normal;
                    spannableString.SetSpan(new StyleSpan(typeface), startIndex, startIndex + text.Length, SpanTypes.ExclusiveExclusive);
                    isBold = !isBold;
                }

                txtTravelRouteVaues.SetText(spannableString, TextView.BufferType.Spannable);
            }

            holder.RulesContainer.AddView(auxiliaryRuleView);
        }

        private void ToggleDetails(FareDetailsViewHolder holder)
        {
            // The flag flips immediately, but the view update is posted to the main looper, so it
            // runs after the current click handling has finished.
            _expandedStates[holder.LayoutPosition] = !_expandedStates[holder.LayoutPosition];

            new Handler(Looper.MainLooper).Post(() =>
            {
                SetExpandedState(holder, _expandedStates[holder.LayoutPosition]);
                // NotifyDataSetChanged rebinds every row, and OnBindViewHolder reapplies each
                // row's flag, so all visible rows are redrawn from the array.
                NotifyDataSetChanged();
            });
        }

        private void SetExpandedState(FareDetailsViewHolder holder, bool expanded)
        {
            // The rules container and the bottom divider go through two different visibility
            // helpers. The expand button points to 90 degrees when open and -90 when closed.
            holder.RulesContainer.Visibility = expanded.GetVisibilityOrGone();
            holder.ViewBottomDivider.Visibility = expanded.GetVisibility();
            holder.BtnExpand.Rotation = expanded ? 90 : -90;
        }
    }
}
