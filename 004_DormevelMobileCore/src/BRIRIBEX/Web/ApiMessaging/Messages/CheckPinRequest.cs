/*
 * Carries an email and a PIN as public fields rather than properties.
 */
namespace BRIRIBEX.Web.ApiMessaging.Messages
{
    public class CheckPinRequest
    {
        public string Email;
        public string Pin;
    }
}
