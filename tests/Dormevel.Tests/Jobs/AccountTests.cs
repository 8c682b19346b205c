/*
 * Runs the account flows end to end on the app, driven through the fixture's device by view ids
 * and read back from the screen text and from the authentication manager resolved out of the app's
 * container. Helpers bring the app back to the main screen, open the More menu or the sign-in
 * screen, poll the screen for a text, create accounts directly on the server and read the PIN from
 * the server's logged mail. The social sign-ins take their account email from an environment
 * variable, which each test sets before tapping and clears in finally, along with signing out, so
 * later tests start signed out.
 */
using System;
using System.Net.Http;
using System.Text;
using Dormevel.Mobile.Core;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Xunit;

namespace Dormevel.Tests.Jobs
{
    /// <summary>The account jobs: sign up, sign in (email, Facebook, Google, Apple), restore a password, link accounts, the subscriber's prompts, sign out.</summary>
    [Collection("app")]
    public class AccountTests
    {
        /// <summary>
        /// The email a social sign-in button signs in as is taken from this variable, as each
        /// social test sets it right before tapping.
        /// </summary>
        const string SocialAccount = "DORMEVEL_DEVICE_SOCIAL_ACCOUNT";
        readonly AppFixture _app;
        public AccountTests(AppFixture app) => _app = app;

        /// <summary>
        /// Resolved anew on each use from the app's container.
        /// </summary>
        static IAuthenticationManager Auth => App.IoCContainer.Resolve<IAuthenticationManager>();
        static string NewEmail(string who) => who + "." + Guid.NewGuid().ToString("N").Substring(0, 8) + "@example.com";

        /// <summary>From the main screen: More, then its menu item.</summary>
        void More(string item)
        {
            var screen = _app.BackToMain();
            // Backs out at most five times until the main fragment container shows, then the More
            // tab is item 4 of the bottom navigation; a null item just opens the menu.
            for (var i = 0; i < 5 && !screen.Contains("MainFragment #fragmentContainer"); i++) { _app.Device.Back(); screen = _app.Device.Screen(); } // a sign-in screen over the main one
            if (screen.Contains("#btnSkip")) _app.Device.Tap("btnSkip");
            _app.Device.TapItem("mainBottomNavigationView", 4);
            if (item != null) _app.Device.Tap(item);
        }

        /// <summary>More, Sign in (the menu names it by the subscriber's state); one who signed in before is offered the weak sign-in first, where "change" leads to every way in.</summary>
        void SignInScreen()
        {
            _app.BackToMain(signOut: true);
            More(null);
            // The menu offers one of two option ids depending on the subscriber's state, so the
            // one present on screen is tapped.
            _app.Device.Tap(_app.Device.Screen().Contains("#mainMoreMenuLoginOption") ? "mainMoreMenuLoginOption" : "mainMoreMenuAccountOptionUnauthorized");
            if (Until("WeakSignInFragment #", "AuthFragment #").Contains("WeakSignInFragment")) _app.Device.Tap("TextChange");
            Assert.Contains("AuthFragment", Until("AuthFragment #"));
        }

        /// <summary>The screen once it shows one of these texts (or after 10 s).</summary>
        string Until(params string[] texts)
        {
            var screen = _app.Device.Screen();
            // 40 polls 250 ms apart give the 10 seconds; on time-out the last screen is returned
            // and the caller's assertion reports it.
            for (var i = 0; i < 40 && !System.Array.Exists(texts, screen.Contains); i++) { System.Threading.Thread.Sleep(250); screen = _app.Device.Screen(); }
            return screen;
        }

        /// <summary>The PIN of the last mail the server sent to this address.</summary>
        static string MailedPin(string email)
        {
            string line;
            // The server output list is shared with the fixture, so it is read under its lock;
            // FindLast takes the newest mail when several went to one address.
            lock (AppFixture.ServerOutput) line = AppFixture.ServerOutput.FindLast(l => l.StartsWith("mail to " + email + ":"));
            // The PIN is the line's last four characters; with no mail for the address the line is
            // null and Substring throws.
            return line.Substring(line.Length - 4);
        }

        /// <summary>An account made on the server, as another device would have made it.</summary>
        void Register(string email, string password)
        {
            using var http = new HttpClient();
            // The account is posted straight to the server's register endpoint as text/json, so
            // the app has not seen it when the test starts.
            var body = $"{{\"Username\":\"{email}\",\"Password\":\"{password}\",\"FirstName\":\"Ann\",\"LastName\":\"Lee\"}}";
            Assert.True(http.PostAsync(_app.Host + "/api/Auth/Register", new StringContent(body, Encoding.UTF8, "text/json")).Result.IsSuccessStatusCode);
        }

        void SignedInAs(string email)
        {
            Assert.True(Auth.IsLoggedIn);
            // The username is compared ignoring case.
            Assert.Equal(email, Auth.User.Username, ignoreCase: true);
        }

        [Fact]
        public void Sign_up_shows_terms_and_privacy_then_signs_in_and_the_main_menu_signs_out_to_the_subscriber()
        {
            var d = _app.Device;
            SignInScreen();
            d.Tap("txtCreateAccount");
            // Terms and privacy open over the sign-up form and Back returns to it with the fields
            // still to fill.
            d.Tap("txtTermsOfUse");
            Assert.Contains("terms_and_conditions", d.Screen());
            d.Back();
            d.Tap("txtPrivacyPolicy");
            Assert.Contains("privacy_policy", d.Screen());
            d.Back();
            var email = NewEmail("ann");
            d.Type("fldFirstName", "Ann");
            d.Type("fldLastName", "Lee");
            d.Type("fldEmail", email);
            d.Type("fldPassword", "Ann1pass!");
            // The confirmation differs by its last character, so sign-up must stop with the
            // mismatch error and stay signed out.
            d.Type("fldConfirmPassword", "Ann1pass?");
            d.Tap("btnSignUp");
            Assert.Contains("error \"Password and Confirm password do not match!\"", d.Screen());
            Assert.False(Auth.IsLoggedIn);
            d.Type("fldConfirmPassword", "Ann1pass!");
            d.Tap("btnSignUp");
            SignedInAs(email);

            More("mainMoreMenuExitOption");
            Assert.False(Auth.IsLoggedIn);
            // Signing out keeps the subscriber, which the trips-tab test below relies on.
            Assert.NotNull(Auth.Subscriber);
        }

        [Fact]
        public void A_wrong_password_is_refused_the_right_one_signs_in_and_settings_signs_out()
        {
            var d = _app.Device;
            SignInScreen();
            d.Tap("btnSignIn");
            d.Type("fldEmail", "traveler@example.com");
            d.Type("fldPassword", "Wrong1pass");
            d.Tap("btnSignIn");
            var screen = d.Screen();
            Assert.Contains("message: Invalid password!", screen);
            Assert.False(Auth.IsLoggedIn);
            // Dismisses the invalid-password dialog before retyping the password.
            d.Answer("positive");
            d.Type("fldPassword", "Trav3ler!pass");
            d.Tap("btnSignIn");
            SignedInAs("traveler@example.com");

            More("mainMoreMenuSettingsOption");
            d.Tap("settingsTxt_SettingsHeader_SignOut");
            Assert.False(Auth.IsLoggedIn);
            // Signing out from settings lands back on the main activity.
            Assert.StartsWith("activity: MainActivity", d.Screen());
        }

        [Fact]
        public void Facebook_Google_and_Apple_sign_in_reach_the_signed_in_state()
        {
            try
            {
                foreach (var button in new[] { "btnSignInFacebook", "btnSignInGoogle", "btnSignInApple" })
                {
                    // Substring(9) cuts the nine-letter "btnSignIn", so "btnSignInFacebook" gives
                    // a facebook address.
                    var email = NewEmail(button.Substring(9).ToLowerInvariant());
                    Environment.SetEnvironmentVariable(SocialAccount, email);
                    SignInScreen();
                    _app.Device.Tap(button);
                    SignedInAs(email);
                    // Signing out between buttons lets the next one start from the sign-in screen
                    // again.
                    Auth.Logout().Wait();
                }
            }
            finally
            {
                // Clears the variable and any session even when an assertion failed mid-loop.
                Environment.SetEnvironmentVariable(SocialAccount, null);
                if (Auth.IsLoggedIn) Auth.Logout().Wait();
            }
        }

        [Fact]
        public void Restore_password_by_the_mailed_pin_signs_in_with_the_new_password()
        {
            var d = _app.Device;
            var email = NewEmail("forgetful");
            // The account exists only on the server, so the restore flow mails its PIN there.
            Register(email, "Old1pass!");
            SignInScreen();
            d.Tap("btnSignIn");
            d.Tap("txtRestorePassword");
            d.Type("fragment_restore_pass_email_fldEmail", email);
            d.Tap("fragment_restore_pass_email_btnResetPassword");
            // The PIN comes from the server's log of the mail sent after the reset request.
            d.Type("fragment_restore_pass_pin_fldPin", MailedPin(email));
            d.Tap("fragment_restore_pass_pin_btnConfirmPin");
            d.Type("fragment_restore_pass_set_password_fldPassword", "N3w!pass");
            d.Type("fragment_restore_pass_set_password_fldConfirmPassword", "N3w!pass");
            d.Tap("fragment_restore_pass_set_password_btnSetPassword");
            SignedInAs(email);
            Auth.Logout().Wait();
        }

        [Fact]
        public void A_social_sign_in_meeting_an_email_account_links_it_by_the_mailed_pin()
        {
            var d = _app.Device;
            var email = NewEmail("linker");
            // Registering first makes the Google sign-in meet an existing email account, which
            // leads to the link screen rather than a new account.
            Register(email, "Link1pass!");
            try
            {
                Environment.SetEnvironmentVariable(SocialAccount, email);
                SignInScreen();
                d.Tap("btnSignInGoogle");
                Assert.Contains("AuthLinkFragment", d.Screen());
                d.Type("FieldPin", MailedPin(email));
                d.Tap("ButtonSubmit");
                SignedInAs(email);
            }
            finally
            {
                Environment.SetEnvironmentVariable(SocialAccount, null);
                if (Auth.IsLoggedIn) Auth.Logout().Wait();
            }
        }

        [Fact]
        public void The_subscriber_is_prompted_on_the_trips_tab_and_one_who_signed_in_before_signs_in_weakly_by_password()
        {
            var d = _app.Device;
            _app.BackToMain(signOut: true);
            Assert.False(Auth.IsLoggedIn);
            // Even signed out, the subscriber has a non-empty cookie.
            Assert.NotEqual(Guid.Empty, Auth.Subscriber.Cookie);
            // one who signed in with a password before (the sign-in's updates end before the sign-out, else its trips may land after it)
            Auth.Login(new Mobile.Core.BL.Auth.Models.AuthenticationUserModel { AuthType = BRIRIBEX.Web.ApiMessaging.Messages.AuthenticationMethodType.Custom, Username = "traveler@example.com", Password = "Trav3ler!pass" }).Wait();
            try
            {
                d.Settle();
                Auth.Logout().Wait();
                d.Settle();
                More(null);
                d.Back();
                d.TapItem("mainBottomNavigationView", 0); // the pager may have come back on another page than the tab last chosen
                // Item 3 of the bottom navigation is the trips tab, which prompts the signed-out
                // subscriber.
                d.TapItem("mainBottomNavigationView", 3);
                Assert.Contains("Sign in to see your trips.", Until("Sign in to see your trips."));
                d.Tap("btn_bottom");
                var screen = Until("WeakSignInFragment");
                // The weak sign-in screen comes with the earlier user's email already filled in,
                // so only the password is typed.
                Assert.Contains("#FieldEmail \"traveler@example.com\"", screen);
                d.Type("FieldPassword", "Trav3ler!pass");
                d.Tap("ButtonSignIn");
                SignedInAs("traveler@example.com");
            }
            finally { if (Auth.IsLoggedIn) Auth.Logout().Wait(); }
        }
    }
}
