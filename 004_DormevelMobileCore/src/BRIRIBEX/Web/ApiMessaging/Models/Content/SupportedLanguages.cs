/*
 * Content languages numbered from 1; the default value 0 has no name.
 */
namespace BRIRIBEX.Web.ApiMessaging.Models.Content
{
    public enum SupportedLanguages
    {
        EN = 1,
        SL = 2,
        DE = 3,
        ES = 4,
        FR = 5
    }
}
