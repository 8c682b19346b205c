/*
 * Wraps the result of a service call: either a typed value or an error, together with the HTTP
 * status code that produced it and optional raw content.
 */
using System;
using System.Net;

namespace Dormevel.Mobile.Core.BL.Data.Models
{
    public class ServiceResponse<T>
    {
        public ServiceResponse(T value, HttpStatusCode statusCode)
        {
            Value = value;
            StatusCode = statusCode;
        }

        public ServiceResponse(HttpStatusCode statusCode, Exception error = null)
        {
            StatusCode = statusCode;
            Error = error;
        }

        public HttpStatusCode StatusCode { get; private set; }

        public T Value { get; set; }

        public string Content { get; set; }

        public Exception Error { get; set; }

        /// <summary>
        /// The 2xx range is inclusive: 200 and 299 count as success, while 199 and 300 do not.
        /// </summary>
        public bool IsSuccessStatusCode => (int)StatusCode >= 200 && (int)StatusCode <= 299;
    }
}
