/*
 * Shows a full-screen error dialog for an offer, with a colored header, a tinted icon, a
 * description and up to two buttons taken from the view model's options. SetViewModel must supply
 * an ErrorOfferAlertViewModel before the view is created. OnViewCreated looks up the views and
 * attaches the click handlers. It then dismisses at once when no view model is set, or binds the
 * data otherwise. Each button click runs the matching option's action and closes the dialog, and
 * OnDestroyView detaches the handlers.
 */
using System;
using AndroidX.Core.Content;
using Dormevel.Mobile.Core.AL.ViewModels.Dialogs.OfferDetails;
using Dormevel.Mobile.Core.AL.ViewModels.Dialogs.Common;
using Dormevel.Mobile.Droid.AL.Dialogs;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Dormevel.Mobile.Droid.AL.Utils;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.OfferDetails.Dialogs
{
    public class ErrorFragment : BaseDialogFragment<ErrorOfferAlertViewModel>
    {
        #region Variables

        /// <summary>
        /// View references filled by InitView from the inflated fragment_dialog_error layout and
        /// read by the binding code.
        /// </summary>
        private View _headerView;
        private ImageView _imgHeaderIcon;
        private TextView _txtHeaderTitle;
        private TextView _txtBodyDescription;
        private Button _buttonRight;
        private Button _buttonLeft;

        #endregion

        #region ENTRY POINT

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetStyle(StyleNoTitle, Resource.Style.FullScreenDialogStyle);
            
            // BY DEFAULT THE FRAGMENT CLOSES WHEN USER TOUCH OUTSIDE OF MODAL
            // FIX TO DISABLE THAT
            Cancelable = false;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Touches outside the window do not close the dialog; with Cancelable also false, it
            // is closed by its buttons or a Dismiss call.
            Dialog.SetCanceledOnTouchOutside(false);
            return (inflater.Inflate(Resource.Layout.fragment_dialog_error, container));
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // Views must be found before handlers can be attached, so InitView runs first;
            // handlers are attached even on the dismiss path, and OnDestroyView removes them
            // either way.
            InitView();
            RegisterEvents();

            if (ViewModel == null)
            {
                // Without a view model there is nothing to bind, so the dialog closes instead of
                // showing empty views.
                Dismiss();
            }
            else
                BindData();
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();

            _buttonLeft.Click -= LeftButton_Click;
            _buttonRight.Click -= RightButton_Click;
        }

        #endregion


        #region Utils

        private void InitView()
        {
            _headerView = View.FindViewById<View>(Resource.Id.header);
            _imgHeaderIcon = View.FindViewById<ImageView>(Resource.Id.imgHeaderIcon);
            _txtHeaderTitle = View.FindViewById<TextView>(Resource.Id.txtHeaderTitle);
            _txtBodyDescription = View.FindViewById<TextView>(Resource.Id.txtBodyDescription);
            _buttonLeft = View.FindViewById<Button>(Resource.Id.buttonLeft);
            _buttonRight = View.FindViewById<Button>(Resource.Id.buttonRight);
        }

        private void RegisterEvents()
        {
            _buttonLeft.Click += LeftButton_Click;
            _buttonRight.Click += RightButton_Click;
        }

        private void BindData()
        {
            // Color.ParseColor needs a color string such as "#RRGGBB" or "#AARRGGBB"; an
            // unparseable value throws here and stops the rest of the binding.
            _headerView.SetBackgroundColor(Color.ParseColor(ViewModel.HeaderBackgroundColor));
            _txtHeaderTitle.SetTextColor(Color.ParseColor(ViewModel.HeaderForegroundColor));
            _txtHeaderTitle.Text = ViewModel.HeaderTitle;
            _txtBodyDescription.Text = ViewModel.BodyDescription;

            BindTitleIcon();
            BindButtons();
        }

        private void BindTitleIcon()
        {
            // The icon resource id comes from the view model's Icon through one of the
            // IconsResolver GetIcon mappings, and the drawable is then tinted with IconColor.
            var drawable = ContextCompat.GetDrawable(Activity, ViewModel.Icon.GetIcon());
            drawable.SetColorFilterCompatIn(Color.ParseColor(ViewModel.IconColor));
            _imgHeaderIcon.SetImageDrawable(drawable);
        }

        private void BindButtons()
        {
            // An empty or null list returns here.
            if ((ViewModel.Options?.Count ?? 0) < 1) return;
            
            // Options[0] always sets the left button's text, and the left button's visibility
            // stays as the layout defines it.
            _buttonLeft.Text = ViewModel.Options[0].Title;

            // Example: with three options, the right button shows Options[1] and the third option
            // is not bound; with one option, the right button's visibility is set from false.
            var hasSecondButton = ViewModel.Options?.Count > 1;
            _buttonRight.Visibility = hasSecondButton.GetVisibilityOrGone();
            if (hasSecondButton)
            {
                _buttonRight.Text = ViewModel.Options[1].Title;
            }
        }

        #endregion


        #region EventListener

        private void LeftButton_Click(object sender, EventArgs e)
        {
            // Options[0] is used only when it exists. The null checks also cover a null entry
            // or a null action.
            if (ViewModel.Options?.Count > 0)
                ViewModel.Options[0]?.OptionAction?.Invoke();
            // The action runs before Dismiss here, while the right button dismisses first and then
            // runs its action.
            Dismiss();
        }

        private void RightButton_Click(object sender, EventArgs e)
        {
            // Dismisses before running the action of Options[1], which is the reverse of the left
            // button's order.
            Dismiss();
            if (ViewModel.Options?.Count > 1)
                ViewModel.Options[1]?.OptionAction?.Invoke();
        }

        #endregion

        /// <summary>
        /// Receives the dialog's view model before it is shown; any other BaseDialogViewModel
        /// subtype makes the cast throw InvalidCastException.
        /// </summary>
        public override void SetViewModel(BaseDialogViewModel viewModel) => ViewModel = (ErrorOfferAlertViewModel)viewModel;
    }
}
