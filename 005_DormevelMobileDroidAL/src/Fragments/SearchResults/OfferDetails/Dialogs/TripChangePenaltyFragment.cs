/*
 * Shows a two-button alert with a tinted header icon, a colored title and a body text with one
 * part in bold, all driven by TripChangePenaltyAlertViewModel. Views are looked up before the view
 * model null check, so OnDestroyView can always detach the click handlers. The first two entries
 * of Options feed the left and right buttons. Each button runs its option action and dismisses the
 * dialog.
 */
using AndroidX.Core.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.Dialogs;
using Dormevel.Mobile.Core.AL.ViewModels.Dialogs.Common;
using Dormevel.Mobile.Droid.AL.Dialogs;
using Dormevel.Mobile.Droid.AL.Utils;
using Android.Graphics;
using System;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.OfferDetails.Dialogs
{
    public class TripChangePenaltyFragment : BaseDialogFragment<TripChangePenaltyAlertViewModel>
    {
        private ImageView _imgHeaderIcon;
        private TextView _txtHeaderTitle;
        private TextView _txtBodyDescription;
        private Button _buttonLeft;
        private Button _buttonRight;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetStyle(StyleNoTitle, Resource.Style.Dormevel_TranslucentDialogForInfo);
        }

        /// <summary>
        /// Touches outside the dialog do not close it.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            Dialog.SetCanceledOnTouchOutside(false);
            return inflater.Inflate(Resource.Layout.fragment_sheet_dialog_with_header_two_options, container);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // InitView runs before the null check, so the button fields are set even when the
            // dialog is about to dismiss itself.
            InitView();

            if (ViewModel == null)
            {
                Dismiss();
                return;
            }

            BindData();
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            _buttonLeft.Click -= ButtonLeft_Click;
            _buttonRight.Click -= ButtonRight_Click;
        }

        private void InitView()
        {
            _imgHeaderIcon = View.FindViewById<ImageView>(Resource.Id.imgHeaderIcon);
            _txtHeaderTitle = View.FindViewById<TextView>(Resource.Id.txtHeaderTitle);
            _txtBodyDescription = View.FindViewById<TextView>(Resource.Id.txtBodyDescription);
            _buttonLeft = View.FindViewById<Button>(Resource.Id.buttonLeft);
            _buttonRight = View.FindViewById<Button>(Resource.Id.buttonRight);
        }

        private void BindData()
        {
            // HeaderForegroundColor must be in a format Color.ParseColor accepts, or binding
            // throws. The same applies to IconColor below.
            _txtHeaderTitle.SetTextColor(Color.ParseColor(ViewModel.HeaderForegroundColor));
            _txtHeaderTitle.Text = ViewModel.HeaderTitle;

            // StringUtils.SetPartOfTextBold builds the formatted body from the full text and the
            // substring to embolden.
            _txtBodyDescription.TextFormatted = StringUtils.SetPartOfTextBold(ViewModel.BodyDescription, ViewModel.BodyDescriptionBoldPart);

            BindTitleIcon();
            BindButtons();
        }

        private void BindTitleIcon()
        {
            // IconsResolver maps the view model's icon value to a drawable resource. The drawable
            // is then tinted with IconColor before it is shown.
            var icon = ContextCompat.GetDrawable(Activity, IconsResolver.GetIcon(ViewModel.Icon));
            DrawableUtils.SetColorFilterCompatIn(
                icon,
                Color.ParseColor(ViewModel.IconColor));

            _imgHeaderIcon.SetImageDrawable(icon);
        }

        private void BindButtons()
        {
            // With fewer than two options, or none at all, the buttons keep their layout text and
            // get no click handlers.
            if ((ViewModel.Options?.Count ?? 0) < 2)
                return;

            _buttonLeft.Text = ViewModel.Options[0].Title;
            _buttonLeft.Click += ButtonLeft_Click;

            _buttonRight.Text = ViewModel.Options[1].Title;
            _buttonRight.Click += ButtonRight_Click;
        }

        /// <summary>
        /// The left button runs Options[0]'s action before dismissing. A null action just
        /// dismisses.
        /// </summary>
        private void ButtonLeft_Click(object sender, EventArgs e)
        {
            ViewModel.Options[0].OptionAction?.Invoke();
            Dismiss();
        }

        /// <summary>
        /// The right button dismisses first and then runs Options[1]'s action, the reverse of the
        /// left button's order.
        /// </summary>
        private void ButtonRight_Click(object sender, EventArgs e)
        {
            Dismiss();
            ViewModel.Options[1].OptionAction?.Invoke();
        }

        /// <summary>
        /// Throws InvalidCastException if given any other dialog view model type.
        /// </summary>
        public override void SetViewModel(BaseDialogViewModel viewModel) => ViewModel = (TripChangePenaltyAlertViewModel)viewModel;
    }
}
