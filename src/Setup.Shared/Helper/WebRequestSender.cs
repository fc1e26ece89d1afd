/*
 * Sends a GET request, through a proxy if one is given, and returns the whole response body as a
 * string.
 */
using System.IO;
using System.Net;
using taldario.PDFCreator.Setup.GUI.Interfaces;

namespace taldario.PDFCreator.Setup.Shared.Helper
{
    public class WebRequestSender : IWebRequestSender
    {
        public string Get(string url, string proxyAddress, string proxyUsername, string proxyPassword)
        {
            var request = WebRequest.Create(url);
            request.Method = "GET";
            // A null or empty address leaves the request's default proxy in place. Credentials are
            // attached only when a user name is given, so a password on its own is ignored.
            if (!string.IsNullOrEmpty(proxyAddress))
            {
                var proxy = new WebProxy(proxyAddress);
                if (!string.IsNullOrEmpty(proxyUsername))
                    proxy.Credentials = new NetworkCredential(proxyUsername, proxyPassword);
                request.Proxy = proxy;
            }

            // GetResponse throws WebException for failed requests, and nothing here catches it.
            // The using blocks dispose the reader and the response.
            using (var response = request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
