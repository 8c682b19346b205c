/*
 * Pairs a status string with an HTTP status code; subclasses add a payload.
 */
using System.Net;

namespace Dormevel.Mobile.Core.BL.Data.Models
{
    public class ResponseResult
    {
        public string Status { get; set; }

        public HttpStatusCode StatusCode { get; set; }
    }
}
