/*
 * Runs the screen for writing an order note. It fills the views marked with ViewOutlet from
 * AddOrderNoteViewModel and sends switch, text and button input back into that view model's
 * properties and methods. Static titles are bound once when the view is created. Listeners are
 * attached in OnResume and removed in OnPause, and attachments and note state are bound again on
 * every resume. Change notifications for NoteAttachments and Text are posted to the UI thread
 * before the matching views are rebound.
 */
using System;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.OrderNotes;
using Dormevel.Mobile.Droid.AL.Fragments.Common;
using Dormevel.Mobile.Droid.AL.Navigation.Contracts;
using Dormevel.Mobile.Droid.AL.Utils.Extentions;
using Dormevel.Mobile.Droid.AL.Utils.ViewOutletResolver;

namespace Dormevel.Mobile.Droid.AL.Fragments.OrderNotes
{
    public class AddOrderNoteFragment : BaseFragment<AddOrderNoteViewModel>, IMenuViewProvider
    {
        /// <summary>
        /// The add-attachment button is the view this fragment hands out through IMenuViewProvider.
        /// </summary>
        public View ViewToPoint => AddAttachmentButton;

        #region View Outlets

        [ViewOutlet(Resource.Id.title)]
        public TextView Title { get; set; }

        [ViewOutlet(Resource.Id.subTitle)]
        public TextView SubTitle { get; set; }

        [ViewOutlet(Resource.Id.backIcon)]
        public ImageButton BackIcon { get; set; }

        [ViewOutlet(Resource.Id.addAttachmentButton)]
        public ImageButton AddAttachmentButton { get; set; }

        [ViewOutlet(Resource.Id.switchPaymentDocs)]
        public Switch PaymentDocsSwitch { get; set; }

        [ViewOutlet(Resource.Id.switchFurtherAssitance)]
        public Switch FurtherAssistanceSwitch { get; set; }

        [ViewOutlet(Resource.Id.sendNoteButton)]
        public Button SendNoteButton { get; set; }

        [ViewOutlet(Resource.Id.txtFurtherAssistanceTitle)]
        public TextView TxtFurtherAssistanceTitle { get; set; }

        [ViewOutlet(Resource.Id.txtPaymentDocsTitle)]
        public TextView TxtPaymentDocsTitle { get; set; }

        [ViewOutlet(Resource.Id.attachmentsContainerLeft)]
        public LinearLayout AttachmentsContainerLeft { get; set; }

        [ViewOutlet(Resource.Id.attachmentsContainerRight)]
        public LinearLayout AttachmentsContainerRight { get; set; }

        [ViewOutlet(Resource.Id.paymentDocsContainer)]
        public LinearLayout PaymentDocsContainer { get; set; }

        [ViewOutlet(Resource.Id.messageEditText)]
        public EditText MessageEditText { get; set; }

        #endregion

        public static AddOrderNoteFragment NewInstance()
        {
            return new AddOrderNoteFragment();
        }

        /// <summary>
        /// attachToRoot is false because the fragment manager adds the returned view to the
        /// container itself; passing true here would attach it twice.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return inflater.Inflate(
                Resource.Layout.addOrderNoteFragmentLayout,
                container,
                false);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // Static texts are set only here, once per created view, and not on each resume.
            InitView();
        }

        public override void OnResume()
        {
            base.OnResume();
            // Handlers are attached before the binds below. Setting the switches or the text can
            // then fire CheckedChange or AfterTextChanged, which write the same values back to the
            // view model.
            RegisterEvents();
            BindAttachments();
            BindNote();
        }

        public override void OnPause()
        {
            base.OnPause();
            // Paired with RegisterEvents in OnResume, so each resume/pause cycle adds exactly one
            // subscription per handler and then removes it.
            UnregisterEvents();
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            switch (propertyName)
            {
                case nameof(ViewModel.NoteAttachments):
                    // Notifications may come from a background thread, so binding is posted to the
                    // UI thread. If the fragment has no Activity, for example when it is detached,
                    // the update is dropped.
                    Activity?.RunOnUiThread(BindAttachments);
                    break;
                case nameof(ViewModel.Text):
                    Activity?.RunOnUiThread(BindNote);
                    break;
            }
        }

        private void BindAttachments()
        {
            // The payment-docs block and its switch are refreshed on every bind, even when there
            // are no attachments.
            PaymentDocsContainer.Visibility = ViewModel.PaymentDocsBlockVisible.GetVisibilityOrGone();
            PaymentDocsSwitch.Checked = ViewModel.PaymentDocsChecked;

            // A null array and an empty array are handled the same way: both column containers go
            // through HideAllSubviews.
            if (ViewModel.NoteAttachments == null || ViewModel.NoteAttachments.Length == 0)
            {
                OrderNoteStackHelper.HideAllSubviews(AttachmentsContainerLeft);
                OrderNoteStackHelper.HideAllSubviews(AttachmentsContainerRight);
            }
            else
            {
                // The view model already splits the attachments into left and right columns. Each
                // column gets the same remove callback, so a remove click in either column reaches
                // OnRemoveAttachmentButton_Click.
                OrderNoteStackHelper.PutAttachments(
                    AttachmentsContainerLeft, 
                    ViewModel.LeftColumnAttachments, 
                    null, 
                    OnRemoveAttachmentButton_Click);
                
                OrderNoteStackHelper.PutAttachments(
                    AttachmentsContainerRight, 
                    ViewModel.RightColumnAttachments, 
                    null, 
                    OnRemoveAttachmentButton_Click);
            }
        }

        private void BindNote()
        {
            BindMessageContent();
            SetupBottomButtonColor();

            FurtherAssistanceSwitch.Checked = ViewModel.FurtherAssistanceChecked;
        }

        private void SetupBottomButtonColor()
        {
            // A null or empty text gives the dark red background and any other text gives green.
            // For example, "" turns the button red and "a" turns it green.
            int rs = string.IsNullOrEmpty(ViewModel.Text)
                ? Resource.Drawable.btn_dark_red_background
                : Resource.Drawable.btn_green_background;

            SendNoteButton.SetBackgroundResource(rs);
        }

        private void BindMessageContent()
        {
            MessageEditText.Hint = ViewModel.Placeholder;
            // Null becomes "" so it can be compared with the EditText content. Without the
            // equality guard, each Text notification would set the same text again. That would
            // fire AfterTextChanged, write Text back and raise another notification, and it would
            // also reset the cursor while the user is typing.
            string text = ViewModel.Text ?? string.Empty;
            if (MessageEditText.Text != text)
            {
                MessageEditText.Text = text;
            }
        }

        private void InitView()
        {
            BindStaticText();
        }

        private void RegisterEvents()
        {
            BackIcon.Click += BackIcon_Click;
            SendNoteButton.Click += SendNoteButton_Click;
            AddAttachmentButton.Click += AddAttachmentHeaderButton_Click;
            FurtherAssistanceSwitch.CheckedChange += OnFurtherAssistanceCheck;
            PaymentDocsSwitch.CheckedChange += OnPaymentDocsCheck;
            // The label next to each switch is clickable too, so tapping it works like tapping the
            // switch.
            TxtPaymentDocsTitle.Click += OnPaymentDocsTextClick;
            TxtFurtherAssistanceTitle.Click += OnFurtherAssistanceTextClick;
            MessageEditText.AfterTextChanged += OnMessageChanged;
        }

        /// <summary>
        /// This must mirror RegisterEvents exactly. A handler missing here would stay attached and
        /// be added again on the next resume, so it would run twice per event.
        /// </summary>
        private void UnregisterEvents()
        {
            BackIcon.Click -= BackIcon_Click;
            SendNoteButton.Click -= SendNoteButton_Click;
            AddAttachmentButton.Click -= AddAttachmentHeaderButton_Click;
            FurtherAssistanceSwitch.CheckedChange -= OnFurtherAssistanceCheck;
            PaymentDocsSwitch.CheckedChange -= OnPaymentDocsCheck;
            TxtPaymentDocsTitle.Click -= OnPaymentDocsTextClick;
            TxtFurtherAssistanceTitle.Click -= OnFurtherAssistanceTextClick;
            MessageEditText.AfterTextChanged -= OnMessageChanged;
        }

        private void BindStaticText()
        {
            Title.Text = ViewModel.ScreenTitle;
            SubTitle.Text = ViewModel.ScreenSubtitle;
            TxtPaymentDocsTitle.Text = ViewModel.PaymentDocsTitleText;
            TxtFurtherAssistanceTitle.Text = ViewModel.FurtherAssistanceTitleText;
            SendNoteButton.Text = ViewModel.SendButtonTitle;
        }

        private void BackIcon_Click(object sender, EventArgs e)
        {
            ViewModel.NavigateBack();
        }

        private void SendNoteButton_Click(object sender, EventArgs e)
        {
            ViewModel.OnSendClick();
        }

        private void AddAttachmentHeaderButton_Click(object sender, EventArgs e)
        {
            ViewModel.OnAddAttachmentClick();
        }

        private void OnRemoveAttachmentButton_Click(object sender, NoteAttachmentViewModel model)
        {
            ViewModel.OnRemoveAttachmentClick(model);
        }

        private void OnPaymentDocsCheck(object sender, EventArgs e)
        {
            ViewModel.PaymentDocsChecked = PaymentDocsSwitch.Checked;
        }

        private void OnFurtherAssistanceCheck(object sender, EventArgs e)
        {
            ViewModel.FurtherAssistanceChecked = FurtherAssistanceSwitch.Checked;
        }

        private void OnPaymentDocsTextClick(object sender, EventArgs e)
        {
            // The label flips the switch and then pushes the new state straight to the view model.
            PaymentDocsSwitch.Checked = !PaymentDocsSwitch.Checked;
            OnPaymentDocsCheck(PaymentDocsSwitch, EventArgs.Empty);
        }

        private void OnFurtherAssistanceTextClick(object sender, EventArgs e)
        {
            FurtherAssistanceSwitch.Checked = !FurtherAssistanceSwitch.Checked;
            OnFurtherAssistanceCheck(FurtherAssistanceSwitch, EventArgs.Empty);
        }

        private void OnMessageChanged(object sender, AfterTextChangedEventArgs e)
        {
            // Every edit copies the whole text into the view model. The button colour is updated
            // here right away, without waiting for a Text notification.
            ViewModel.Text = MessageEditText.Text;
            SetupBottomButtonColor();
        }
    }
}
