// Stand-in for Sign in with Apple's authorization page (appleid.apple.com/auth/authorize) as a web view shows it: signs in the account that the device setting DORMEVEL_DEVICE_SOCIAL_ACCOUNT names (an email) and form-posts code, id_token and user to the redirect_uri the request names (response_mode=form_post); without an account the page stays until the user leaves it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Android.Webkit
{
    static class AppleIdPage
    {
        const string AuthorizeUrl = "https://appleid.apple.com/auth/authorize", AccountSetting = "DORMEVEL_DEVICE_SOCIAL_ACCOUNT";

        /// <summary>The post the page makes once shown: the redirect URI and its form, or null when it makes none.</summary>
        public static (string Url, byte[] Form)? FormPost(string url)
        {
            var account = System.Environment.GetEnvironmentVariable(AccountSetting);
            if (url == null || !url.StartsWith(AuthorizeUrl + "?", StringComparison.OrdinalIgnoreCase) || string.IsNullOrEmpty(account)) return null;
            var query = url.Substring(AuthorizeUrl.Length + 1).Split('&')
                .Select(p => p.Split('=', 2)).ToDictionary(p => p[0], p => p.Length > 1 ? Uri.UnescapeDataString(p[1]) : string.Empty);
            if (!query.TryGetValue("redirect_uri", out var redirect) || query.GetValueOrDefault("response_mode") != "form_post") return null;
            static string B64(string s) => Convert.ToBase64String(Encoding.UTF8.GetBytes(s)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
            var claims = $"{{\"iss\":\"https://appleid.apple.com\",\"aud\":\"{query.GetValueOrDefault("client_id")}\",\"sub\":\"{B64(account)}\",\"email\":\"{account}\"}}";
            var form = "code=" + Guid.NewGuid().ToString("N")
                + "&id_token=" + Uri.EscapeDataString(B64("{\"alg\":\"none\"}") + "." + B64(claims) + ".")
                + "&user=" + Uri.EscapeDataString($"{{\"email\":\"{account}\"}}");
            return (redirect, Encoding.UTF8.GetBytes(form));
        }
    }
}
