/*
 * Shows a modal price breakdown dialog with up to three passenger rows (adults, children,
 * infants), an optional instant rebate row and a total. Views are looked up once in
 * RegisterElements and must exist before the Bind methods run. Each Bind method shows or hides its
 * row from the view model's flag, and reads the row data only when the flag is true. A missing
 * view model dismisses the dialog in OnCreate. The later lifecycle methods each guard against it,
 * so no views are looked up and _btnOk stays null in that case. The OK button dismisses the dialog
 * and then notifies the view model.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer;
using Dormevel.Mobile.Core.AL.ViewModels.Dialogs.Common;
using Dormevel.Mobile.Droid.AL.Dialogs;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.OfferDetails.Dialogs
{
    /// <summary>
    /// The view model arrives through SetViewModel, which casts the base dialog view model to
    /// PriceBreakdownViewModel.
    /// </summary>
    public class PriceBreakdownFragment : BaseDialogFragment<PriceBreakdownViewModel>
    {
        TextView _txtTitle, _txtBaseFareTitle, _txtTaxTitle, _txtTotalTitle;

        TableRow _rowAdults;
        TextView _txtAdultsTitle, _txtAdultsYears, _txtAdultsBaseFare, _txtAdultsTax, _txtAdultsTotalPerOne, _txtAdultsTotal;

        /// <summary>
        /// The dividers are shown and hidden together with the row after them: _viewDivider2 with
        /// children, _viewDivider3 with infants, _viewDivider4 with the instant rebate. The adults
        /// row has no divider of its own.
        /// </summary>
        TableRow _viewDivider2;
        TableRow _rowChildren;
        TextView _txtChildrenTitle, _txtChildrenYears, _txtChildrenBaseFare, _txtChildrenTax, _txtChildrenTotalPerOne, _txtChildrenTotal;

        TableRow _viewDivider3;
        TableRow _rowInfants;
        TextView _txtInfantsTitle, _txtInfantsYears, _txtInfantsBaseFare, _txtInfantsTax, _txtInfantsTotalPerOne, _txtInfantsTotal;

        TableRow _viewDivider4;
        TableRow _rowInstantRebate;
        TextView _txtInstantRebateTitle, _txtInstantRebate;

        TextView _txtTotalRowTitle, _txtTotal;

        Button _btnOk;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Removes the dialog title bar and applies the translucent info dialog theme.
            SetStyle(StyleNoTitle, Resource.Style.Dormevel_TranslucentDialogForInfo);

            // Dismissing here still lets the view lifecycle run. OnViewCreated and OnResume
            // check ViewModel themselves, because the dismissal does not stop them from
            // running.
            if (ViewModel == null)
            {
                Dismiss();
                return;
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Touches outside the dialog do not close it.
            Dialog.SetCanceledOnTouchOutside(false);

            return inflater.Inflate(Resource.Layout.fragment_pricebreakdown, container);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // Returning here skips RegisterElements, so every view field, including _btnOk,
            // remains null for this dialog.
            if (ViewModel == null)
                return;

            // RegisterElements must run first because every Bind call below writes to the fields
            // it fills.
            RegisterElements();
            BindStaticText();

            BindAdults();
            BindChildren();
            BindInfants();
            BindRebateAndTotal();

            _btnOk.Click += OkButtonClick;
        }

        /// <summary>
        /// Runs on every resume, not only the first. OnDialogOpened can therefore be called more
        /// than once for one dialog, for example after the app returns from the background.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();
            ViewModel?.OnDialogOpened();
        }

        public override void OnDestroyView()
        {
            // Null when OnViewCreated returned early for a missing view model, in which case no
            // handler was ever attached.
            if (_btnOk != null)
                _btnOk.Click -= OkButtonClick;

            base.OnDestroyView();
        }

        /// <summary>
        /// Looks up each control by id under the fragment's root view. A missing id leaves its
        /// field null and fails later in the Bind methods.
        /// </summary>
        void RegisterElements()
        {

            _txtTitle = View.FindViewById<TextView>(Resource.Id.txtTitle);

            _txtBaseFareTitle = View.FindViewById<TextView>(Resource.Id.txtBaseFareTitle);
            _txtTaxTitle = View.FindViewById<TextView>(Resource.Id.txtTaxTitle);
            _txtTotalTitle = View.FindViewById<TextView>(Resource.Id.txtTotalTitle);

            _rowAdults = View.FindViewById<TableRow>(Resource.Id.rowAdults);

            _txtAdultsTitle = View.FindViewById<TextView>(Resource.Id.txtAdultsTitle);
            _txtAdultsYears = View.FindViewById<TextView>(Resource.Id.txtAdultsYears);
            _txtAdultsBaseFare = View.FindViewById<TextView>(Resource.Id.txtAdultsBaseFare);
            _txtAdultsTax = View.FindViewById<TextView>(Resource.Id.txtAdultsTax);
            _txtAdultsTotalPerOne = View.FindViewById<TextView>(Resource.Id.txtAdultsTotalPerOne);
            _txtAdultsTotal = View.FindViewById<TextView>(Resource.Id.txtAdultsTotal);

            _viewDivider2 = View.FindViewById<TableRow>(Resource.Id.viewDivider2);

            _rowChildren = View.FindViewById<TableRow>(Resource.Id.rowChildren);

            _txtChildrenTitle = View.FindViewById<TextView>(Resource.Id.txtChildrenTitle);
            _txtChildrenYears = View.FindViewById<TextView>(Resource.Id.txtChildrenYears);
            _txtChildrenBaseFare = View.FindViewById<TextView>(Resource.Id.txtChildrenBaseFare);
            _txtChildrenTax = View.FindViewById<TextView>(Resource.Id.txtChildrenTax);
            _txtChildrenTotalPerOne = View.FindViewById<TextView>(Resource.Id.txtChildrenTotalPerOne);
            _txtChildrenTotal = View.FindViewById<TextView>(Resource.Id.txtChildrenTotal);

            _viewDivider3 = View.FindViewById<TableRow>(Resource.Id.viewDivider3);

            _rowInfants = View.FindViewById<TableRow>(Resource.Id.rowInfants);

            _txtInfantsTitle = View.FindViewById<TextView>(Resource.Id.txtInfantsTitle);
            _txtInfantsYears = View.FindViewById<TextView>(Resource.Id.txtInfantsYears);
            _txtInfantsBaseFare = View.FindViewById<TextView>(Resource.Id.txtInfantsBaseFare);
            _txtInfantsTax = View.FindViewById<TextView>(Resource.Id.txtInfantsTax);
            _txtInfantsTotalPerOne = View.FindViewById<TextView>(Resource.Id.txtInfantsTotalPerOne);
            _txtInfantsTotal = View.FindViewById<TextView>(Resource.Id.txtInfantsTotal);

            _viewDivider4 = View.FindViewById<TableRow>(Resource.Id.viewDivider4);

            _rowInstantRebate = View.FindViewById<TableRow>(Resource.Id.rowInstantRebate);

            _txtInstantRebateTitle = View.FindViewById<TextView>(Resource.Id.txtInstantRebateTitle);
            _txtInstantRebate = View.FindViewById<TextView>(Resource.Id.txtInstantRebate);

            _txtTotalRowTitle = View.FindViewById<TextView>(Resource.Id.txtTotalRowTitle);
            _txtTotal = View.FindViewById<TextView>(Resource.Id.txtTotal);

            _btnOk = View.FindViewById<Button>(Resource.Id.btnOk);
        }

        void BindStaticText()
        {
            _txtTitle.Text = ViewModel.BreakdownDialogHeaderText;

            _txtBaseFareTitle.Text = ViewModel.BaseFareColumnTitle;
            _txtTaxTitle.Text = ViewModel.TaxColumnTitle;
            _txtTotalTitle.Text = ViewModel.TotalColumnTitle;

            _txtTotalRowTitle.Text = ViewModel.TotalAmountLabelText;
            _txtTotal.Text = ViewModel.TotalAmountText;

            _txtInstantRebateTitle.Text = ViewModel.InstatntRebateLabelText;
        }

        /// <summary>
        /// The row is hidden when IsAdults is false, and Adults is not read at all then. The last
        /// column shows the passenger count sign followed directly by the multiplied total, with no
        /// separator added. It is hidden when IsPassengersCountSign is false.
        /// </summary>
        void BindAdults()
        {
            bool isAdults = ViewModel.IsAdults;

            _rowAdults.Visibility = isAdults.GetVisibilityOrGone();

            if (!isAdults)
                return;

            PriceBreakdownRow adults = ViewModel.Adults;

            _txtAdultsTitle.Text = adults.RowTypeTitle;
            _txtAdultsYears.Text = adults.AgeDescription;

            _txtAdultsBaseFare.Text = adults.BaseFareText;
            _txtAdultsTax.Text = adults.TaxOrPenaltyText;
            _txtAdultsTotalPerOne.Text = adults.TotalAmountText;

            if (adults.IsPassengersCountSign)
            {
                _txtAdultsTotal.Text = adults.PassengersCountSign + adults.TotalMultipliedAmountText;
                _txtAdultsTotal.Visibility = ViewStates.Visible;
            }
            else
                _txtAdultsTotal.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Follows the same pattern as BindAdults, and also hides or shows _viewDivider2 with the
        /// children row.
        /// </summary>
        void BindChildren()
        {
            bool isChildren = ViewModel.IsChildren;

            var visability = isChildren.GetVisibilityOrGone();
            _rowChildren.Visibility = visability;
            _viewDivider2.Visibility = visability;

            if (!isChildren)
                return;

            PriceBreakdownRow children = ViewModel.Children;

            _txtChildrenTitle.Text = children.RowTypeTitle;
            _txtChildrenYears.Text = children.AgeDescription;

            _txtChildrenBaseFare.Text = children.BaseFareText;
            _txtChildrenTax.Text = children.TaxOrPenaltyText;
            _txtChildrenTotalPerOne.Text = children.TotalAmountText;

            if (children.IsPassengersCountSign)
            {
                _txtChildrenTotal.Text = children.PassengersCountSign + children.TotalMultipliedAmountText;
                _txtChildrenTotal.Visibility = ViewStates.Visible;
            }
            else
                _txtChildrenTotal.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Follows the same pattern as BindAdults, and also hides or shows _viewDivider3 with the
        /// infants row.
        /// </summary>
        void BindInfants()
        {
            bool isInfants = ViewModel.IsInfants;
            var visability = isInfants.GetVisibilityOrGone();
            _rowInfants.Visibility = visability;
            _viewDivider3.Visibility = visability;

            if (!isInfants)
                return;

            PriceBreakdownRow infants = ViewModel.Infants;

            _txtInfantsTitle.Text = infants.RowTypeTitle;
            _txtInfantsYears.Text = infants.AgeDescription;

            _txtInfantsBaseFare.Text = infants.BaseFareText;
            _txtInfantsTax.Text = infants.TaxOrPenaltyText;
            _txtInfantsTotalPerOne.Text = infants.TotalAmountText;

            if (infants.IsPassengersCountSign)
            {
                _txtInfantsTotal.Text = infants.PassengersCountSign + infants.TotalMultipliedAmountText;
                _txtInfantsTotal.Visibility = ViewStates.Visible;
            }
            else
                _txtInfantsTotal.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// The total is always written. The rebate amount is written only when its row is visible.
        /// </summary>
        void BindRebateAndTotal()
        {
            bool isInstantRebate = ViewModel.IsInstantRebate;
            var visability = isInstantRebate.GetVisibilityOrGone();
            _viewDivider4.Visibility = visability;
            _rowInstantRebate.Visibility = visability;

            _txtTotal.Text = ViewModel.TotalAmountText;
            if (isInstantRebate)
                _txtInstantRebate.Text = ViewModel.InstantRebateAmountText;
        }

        /// <summary>
        /// The dialog is dismissed before the view model is told, so the callback runs after
        /// dismissal has started.
        /// </summary>
        void OkButtonClick(object sender, System.EventArgs e)
        {
            Dismiss();

            ViewModel.OnOkButtonSelected();
        }

        /// <summary>
        /// Throws InvalidCastException if given any other dialog view model type.
        /// </summary>
        public override void SetViewModel(BaseDialogViewModel viewModel) => ViewModel = (PriceBreakdownViewModel)viewModel;
    }
}
