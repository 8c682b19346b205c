namespace BRIRIBEX.Web.Models.Users
{
    /// <summary>
    /// Email, new password with its confirmation, and pin. Matching the two passwords is left to
    /// the caller.
    /// </summary>
    public class ResetPasswordModel
    {
        public string Email { get; set; }
        public string NewPassword { get; set; }
        public string NewPasswordConfirm { get; set; }

        /// <summary>
        /// PIN valid if provided and it matches user data in DB
        /// </summary>
        public string Pin { get; set; }
    }
}
