/*
 * Holds an email and a PIN as properties, the same pair the field-based PIN check request carries.
 */
namespace BRIRIBEX.Web.ApiMessaging.Messages
{
    public class VerificationPinModel
    {
        public string Email { get; set; }
        public string Pin { get; set; }
    }
}
