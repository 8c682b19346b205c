/*
 * Shape of an error body from the server; RestClient reads only Message from it.
 */
namespace Dormevel.Mobile.Core.Utils.WebClient.Responses
{
    public sealed class ErrorResponse
    {
        public string Message { get; set; }
        public object Data { get; set; }
    }
}
