/*
 * Sealed request naming an order, an email type and free-text details.
 */
namespace BRIRIBEX.Web.ApiMessaging.Messages
{
    public sealed class SendEmailRequest
    {
        public string OrderId;
        public EmailType EmailType;
        public string Details;
    }
}
