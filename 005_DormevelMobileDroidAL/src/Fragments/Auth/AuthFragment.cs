/*
 * Shows the sign-in choice screen: it inflates its layout, finds the buttons and texts, wires each
 * one to a click handler and fills their captions from the AuthScreenViewModel. Setup runs in
 * OnViewCreated in a fixed order (find views, attach listeners, set texts), and OnDestroyView
 * detaches every listener again. The email sign-in, create-account and back actions call the view
 * model's selection and navigation methods directly.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Dormevel.Mobile.Core;
using Dormevel.Mobile.Core.AL.ViewModels.Screens;
using Dormevel.Mobile.Droid.AL.Listeners;


namespace Dormevel.Mobile.Droid.AL.Fragments.Auth
{
    public class AuthFragment : BaseAuthFragment<AuthScreenViewModel>
    {

        private ImageButton _btnBack;

        private Button _btnSignInFacebook;
        private Button _btnSignInGoogle;
        private Button _btnSignInApple;
        private Button _btnSignIn;
        private TextView _txtCreateAccount;
        private TextView _txtAuthMessage;
        private TextView _txtTopRegular;

        /// <summary>
        /// Factory used in place of the constructor; it takes no arguments and puts nothing in the
        /// fragment's arguments bundle.
        /// </summary>
        public static AuthFragment NewInstance()
        {
            AuthFragment fragment = new AuthFragment();
            return fragment;
        }

        #region Life cycle events

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // attachToRoot is false because the fragment manager adds the returned view to the
            // container itself.
            View view = inflater.Inflate(Resource.Layout.fragment_auth, container, false);
            return view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // Runs here rather than in OnCreateView because RegisterElements reads the fragment's
            // View property, which is set only after OnCreateView has returned.
            InitView();
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // Clears the listeners set in RegisterEvents so the destroyed view holds no handlers
            // that point back at this fragment.
            UnregisterEvents();
        }

        #endregion

        private void InitView()
        {
            // Order matters: RegisterEvents and TranslateView use the fields that RegisterElements
            // fills, and would hit null references if they ran first.
            RegisterElements();
            RegisterEvents();
            TranslateView();
        }

        private void RegisterElements()
        {
            _btnBack = View.FindViewById<ImageButton>(Resource.Id.photoBackBtn);
            _btnSignInFacebook = View.FindViewById<Button>(Resource.Id.btnSignInFacebook);
            _btnSignInGoogle = View.FindViewById<Button>(Resource.Id.btnSignInGoogle);
            _btnSignIn = View.FindViewById<Button>(Resource.Id.btnSignIn);
            _txtCreateAccount = View.FindViewById<TextView>(Resource.Id.txtCreateAccount);
            _txtAuthMessage = View.FindViewById<TextView>(Resource.Id.txtMessage);
            _txtTopRegular = View.FindViewById<TextView>(Resource.Id.txtTopRegular);
            _btnSignInApple = View.FindViewById<Button>(Resource.Id.btnSignInApple);
        }

        private void RegisterEvents()
        {
            // Facebook and Google sign-in use the async variant of the single-click listener,
            // while Apple, email sign-in and create-account use the synchronous one; the back
            // button uses a plain Click event instead.
            _btnSignInFacebook.SetOnClickListener(new SingleClickListenerAsync(SignInWithFacebook));
            _btnSignInGoogle.SetOnClickListener(new SingleClickListenerAsync(SignInWithGoogle));
            _btnSignIn.SetOnClickListener(new SingleClickListener(BtnSignInOnClick));
            _txtCreateAccount.SetOnClickListener(new SingleClickListener(TxtCreateAccountOnClick));
            _btnSignInApple.SetOnClickListener(new SingleClickListener(SignInWithApple));
            _btnBack.Click += BackBtnClick;
        }

        private void UnregisterEvents()
        {
            _btnSignInFacebook.SetOnClickListener(null);
            _btnSignInGoogle.SetOnClickListener(null);
            _btnSignIn.SetOnClickListener(null);
            _txtCreateAccount.SetOnClickListener(null);
            _btnSignInApple.SetOnClickListener(null);
            _btnBack.Click -= BackBtnClick;
        }

        public void TranslateView()
        {
            _btnSignInFacebook.Text = ViewModel.FacebookBtnTitle;
            _btnSignInGoogle.Text = ViewModel.GoogleBtnTitle;
            _btnSignInApple.Text = ViewModel.AppleButtonTitle;
            _btnSignIn.Text = ViewModel.SignInEmailBtnTitle;
            _txtCreateAccount.Text = ViewModel.CreateAccntBtnTitle;
            _txtAuthMessage.Text = ViewModel.AuthMessageText;
            // The top line is shown only when the view model flags rationale text; otherwise it is
            // cleared to an empty string.
            _txtTopRegular.Text = ViewModel.isRationaleText ? ViewModel.RationaleText : string.Empty;
        }

        private void BackBtnClick(object sender, System.EventArgs e) => ViewModel.NavigateBack();
        
        private void BtnSignInOnClick()
        {
            ViewModel?.OnSignInSelected();
        }

        private void TxtCreateAccountOnClick()
        {
            ViewModel?.OnRegisterSelected();
        }
    }
}
