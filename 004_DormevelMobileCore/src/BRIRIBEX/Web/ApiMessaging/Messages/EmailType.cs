/*
 * Kinds of email; there is one kind besides the zero default.
 */
namespace BRIRIBEX.Web.ApiMessaging.Messages
{
    public enum EmailType
    {
        UNDEFINED = 0,
        OrderCancellationFailAlert = 1
    }
}
