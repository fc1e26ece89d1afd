namespace taldario.PDFCreator.Setup.GUI.Interfaces
{
    public interface IWebRequestSender
    {
        /// <summary>
        /// Sends an HTTP GET and returns the response body; the proxy is used when its address is
        /// not empty.
        /// </summary>
        string Get(string url, string proxyAddress, string proxyUsername, string proxyPassword);
    }
}
