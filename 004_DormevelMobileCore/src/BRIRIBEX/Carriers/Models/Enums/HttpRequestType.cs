/*
 * Lists the supported HTTP methods, with UNDEFINED as the zero default.
 */
namespace BRIRIBEX.Carriers.Models.Enums
{
    public enum HttpRequestType
    {
        UNDEFINED = 0,
        GET = 1,
        POST = 2
    }
}
