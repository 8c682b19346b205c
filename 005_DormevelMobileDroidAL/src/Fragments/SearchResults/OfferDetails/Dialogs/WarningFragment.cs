/*
 * Shared base for full-screen warning dialogs, binding a header title, a tinted icon, a body text
 * and up to two option buttons from a WarningAlertViewModel. Subclasses must supply the icon
 * through GetTitleIcon and may restyle each button by overriding BindButton. TxtBodyDescription is
 * exposed so subclasses can adjust the body after the base OnViewCreated. OnViewCreated finds the
 * views and dismisses when no view model was set; otherwise it binds and only then attaches the
 * click handlers, and each click runs the callback stored at bind time and closes the dialog.
 */
using System;
using System.Linq;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.Dialogs.Common;
using Dormevel.Mobile.Droid.AL.Dialogs;
using Dormevel.Mobile.Droid.AL.Utils;

namespace Dormevel.Mobile.Droid.AL.Fragments.SearchResults.OfferDetails.Dialogs
{
    public abstract class WarningFragment<TViewModel> : BaseDialogFragment<TViewModel>
        where TViewModel : WarningAlertViewModel
    {
        #region Variables

        private ImageView _imgHeaderIcon;
        private TextView _txtHeaderTitle;
        private Button _buttonLeft;
        private Button _buttonRight;

        /// <summary>
        /// Actions returned by BindButton for the left and right buttons; each stays null when its
        /// option does not exist.
        /// </summary>
        private Action _leadingButtonCallback;
        private Action _trailingButtonCallback;

        #endregion

        protected TextView TxtBodyDescription { get; private set; }

        #region Methods

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetStyle(StyleNoTitle, Resource.Style.FullScreenDialogStyle);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Outside touches do not close the dialog; blocking back-press cancel is left to
            // subclasses, which ExchangeWarningFragment does.
            Dialog.SetCanceledOnTouchOutside(false);
            return (inflater.Inflate(Resource.Layout.fragment_dialog_warning, container));
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            InitView();

            if (ViewModel == null)
            {
                Dismiss();
                // Returning before the handlers are attached leaves both callbacks null, and the
                // removals in OnDestroyView then do nothing.
                return;
            }

            BindData();

            // Handlers are attached after BindData, so the callbacks they invoke are already set.
            _buttonLeft.Click += ButtonLeft_Click;
            _buttonRight.Click += ButtonRight_Click;
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();

            _buttonLeft.Click -= ButtonLeft_Click;
            _buttonRight.Click -= ButtonRight_Click;
        }

        #endregion

        #region Utils

        protected virtual Action BindButton(Button button, Core.Utils.Dialogs.DialogOption option)
        {
            // BindButtons hides both buttons first, so this call is what makes a button appear; an
            // override that skips the base leaves its button hidden.
            button.Visibility = ViewStates.Visible;
            button.Text = option.Title;

            return option.OptionAction;
        }

        /// <summary>
        /// Called on each bind from BindTitleIcon, which tints the returned drawable with IconColor
        /// and shows it in the header.
        /// </summary>
        public abstract Drawable GetTitleIcon();

        private void InitView()
        {
            _imgHeaderIcon = View.FindViewById<ImageView>(Resource.Id.imgHeaderIcon);
            _txtHeaderTitle = View.FindViewById<TextView>(Resource.Id.txtHeaderTitle);
            TxtBodyDescription = View.FindViewById<TextView>(Resource.Id.txtBodyDescription);
            _buttonLeft = View.FindViewById<Button>(Resource.Id.buttonLeft);
            _buttonRight = View.FindViewById<Button>(Resource.Id.buttonRight);
        }

        private void BindData()
        {
            _txtHeaderTitle.SetTextColor(Color.ParseColor(ViewModel.HeaderForegroundColor));
            _txtHeaderTitle.Text = ViewModel.HeaderTitle;
            TxtBodyDescription.Text = ViewModel.BodyDescription;

            BindTitleIcon();
            BindButtons();
        }

        private void BindTitleIcon()
        {
            var drawable = GetTitleIcon();
            drawable.SetColorFilterCompatIn(Color.ParseColor(ViewModel.IconColor));
            _imgHeaderIcon.SetImageDrawable(drawable);
        }

        private void BindButtons()
        {
            // Both buttons start hidden so that only buttons with an option show. Example: with
            // one option, the left button shows Options[0] and the method returns at the count
            // check; options beyond the second are ignored.
            _buttonLeft.Visibility = ViewStates.Gone;
            _buttonRight.Visibility = ViewStates.Gone;

            var options = ViewModel.Options;
            if (options == null || !options.Any()) return;

            _leadingButtonCallback = BindButton(_buttonLeft, ViewModel.Options[0]);
            if (options.Count < 2) return;

            _trailingButtonCallback = BindButton(_buttonRight, ViewModel.Options[1]);
        }

        #endregion

        #region EventListener

        private void ButtonLeft_Click(object sender, EventArgs e)
        {
            // Runs the callback before dismissing; the right button dismisses first and then runs
            // its callback.
            _leadingButtonCallback?.Invoke();
            Dismiss();
        }

        private void ButtonRight_Click(object sender, EventArgs e)
        {
            Dismiss();
            _trailingButtonCallback?.Invoke();
        }

        #endregion

        /// <summary>
        /// Receives the dialog's view model; a view model that is not a TViewModel makes the cast
        /// throw InvalidCastException.
        /// </summary>
        public override void SetViewModel(BaseDialogViewModel viewModel) => ViewModel = (TViewModel)viewModel;
    }
}
