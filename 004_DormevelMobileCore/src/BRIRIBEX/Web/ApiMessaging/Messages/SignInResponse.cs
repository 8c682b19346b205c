/*
 * Mutable struct of public fields holding the user id, names, auth token and refresh token.
 */
namespace BRIRIBEX.Web.ApiMessaging.Messages
{
    public struct SignInResponse
    {
        public string UserId;
        public string AuthToken;
        public string Username;
        public string Fullname;
        public string RefreshToken;
    }
}
