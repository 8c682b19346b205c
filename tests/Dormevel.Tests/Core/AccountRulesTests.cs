/*
 * Checks the field rules the sign-up screen's view model applies to email, password, PIN, password
 * confirmation and names, each answering a pair of a validity flag and the error string to show.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Screens;
using Dormevel.Mobile.Core.Resources;
using Xunit;

namespace Dormevel.Tests.Core
{
    /// <summary>The rules the sign-in, sign-up and restore forms check before they call the server.</summary>
    public class AccountRulesTests
    {
        [Fact]
        public void The_forms_take_an_email_a_6_to_15_character_password_a_4_digit_pin_matching_confirmation_and_a_name()
        {
            // A null argument is enough here, as these checks are called without touching anything
            // the constructor receives.
            var form = new SignUpScreenViewModel(null);

            // Surrounding spaces do not fail the email, while a missing domain does.
            Assert.True(form.IsValidEmail(" ann.lee@example.com ").isValid);
            Assert.Equal((false, AppStrings.Error_Email_Invalid), form.IsValidEmail("ann.lee@"));

            Assert.Equal((false, AppStrings.Error_Password_Empty), form.IsValidPassword(""));
            // Five characters fail and sixteen fail while six pass, which pins the accepted length
            // to 6 through 15 characters.
            Assert.Equal((false, AppStrings.Error_Password_Length), form.IsValidPassword("Ab1!x"));
            Assert.Equal((false, AppStrings.Error_Password_Length), form.IsValidPassword("Abcdefgh1!xyzuvw"));
            Assert.True(form.IsValidPassword("Abc1!x").isValid);
            // Seven characters is within length, so the refusal comes from the "<" character
            // itself.
            Assert.Equal((false, AppStrings.Error_Password_Invalid), form.IsValidPassword("Abc<1!x"));

            // Spaces around the PIN are accepted and a leading zero counts as a digit; five digits
            // are refused.
            Assert.True(form.IsValidPin(" 0123 ").isValid);
            Assert.Equal((false, AppStrings.Error_Incorrect_Pin), form.IsValidPin("12345"));

            Assert.True(form.IsConfirmPassValid("Abc1!x", "Abc1!x").isValid);
            Assert.Equal((false, AppStrings.Error_Password_DoNotMatch), form.IsConfirmPassValid("Abc1!x", "Abc1!y"));

            // A name of spaces only is reported as empty, not as invalid.
            Assert.Equal((false, AppStrings.Error_FirstName_Empty), form.IsFirstName("  "));
            Assert.True(form.IsLastName("Lee").isValid);
        }
    }
}
