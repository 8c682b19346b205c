/*
 * An HTTP handler built on AndroidClientHandler that turns Java network exceptions from the native
 * stack into .NET ones, and that adds a certificate validation callback. UnknownHostException
 * becomes WebException. Any other IOException becomes OperationCanceledException when its message
 * contains "canceled" in any letter case, and WebException otherwise. The hostname verifier is the
 * base one, returned unchanged.
 */
using Dormevel.Mobile.Core;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Java.IO;
using Java.Net;
using Java.Security;
using Java.Security.Cert;
using Java.Util;
using Javax.Net.Ssl;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Security;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Android.Net;

namespace Dormevel.Mobile.Droid.Utils.WebClient
{
    public class AndroidNativeMessageHandler : AndroidClientHandler
    {
        public AndroidNativeMessageHandler()
            : base()
        {
            // The callback is added to the process-wide ServicePointManager, not to this handler,
            // and each new instance adds it once more.
            ServicePointManager.ServerCertificateValidationCallback += CertificateValidationHandler;
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {   
            try
            {
                return await base.SendAsync(request, cancellationToken);
            }
            catch (UnknownHostException uhex)
            {
                // UnknownHostException derives from IOException, so its catch must come before the
                // IOException catch to be reached.
                throw new WebException(uhex.LocalizedMessage, uhex);
            }
            catch (IOException ioex)
            {
                if (ioex.Message.ToLowerInvariant().Contains("canceled")) throw new OperationCanceledException(ioex.Message, ioex);
                throw new WebException(ioex.Message, ioex);
            }
        }

        private bool CertificateValidationHandler(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            // For a string sender, validation passes only when the sender equals the API host name
            // or the website domain, ignoring case, and there are no policy errors; for any other
            // sender, validation passes only when there are no policy errors.
            if (sender != null && sender is string stringValue)
            {
                return (stringValue.Equals(GlobalConstants.Api.HostName, StringComparison.InvariantCultureIgnoreCase)
                    || stringValue.Equals(GlobalConstants.WebSite.Domain, StringComparison.InvariantCultureIgnoreCase))
                    && sslPolicyErrors == SslPolicyErrors.None;
            }
            else
                return sslPolicyErrors == SslPolicyErrors.None;
        }

        protected override IHostnameVerifier GetSSLHostnameVerifier(HttpsURLConnection connection)
        {
            IHostnameVerifier baseHostnameVerifier = base.GetSSLHostnameVerifier(connection);
            return baseHostnameVerifier;
        }
    }
}
