/*
 * Carries the outcome of one HTTP call: the status code, fixed at construction, plus either a
 * parsed Value, or the raw body and an Error when parsing failed or the server reported an error.
 */
using System;
using System.Net;

namespace Dormevel.Mobile.Core.Utils.WebClient.Responses
{
    public sealed class ResultResponse<T>
    {
        public HttpStatusCode StatusCode { get; private set; }
        public T Value { get; set; }
        public string Content { get; set; }
        public Exception Error { get; set; }

        public ResultResponse(T value, HttpStatusCode statusCode)
        {
            Value = value;
            StatusCode = statusCode;
        }

        /// <summary>
        /// RestClient starts every result with this constructor and fills Value, Content or Error
        /// afterwards.
        /// </summary>
        public ResultResponse(HttpStatusCode statusCode, Exception error = null)
        {
            StatusCode = statusCode;
            Error = error;
        }
    }
}
