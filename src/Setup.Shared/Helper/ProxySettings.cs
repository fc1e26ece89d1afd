/*
 * Holds the proxy address and login the user enters, each starting as an empty string rather than
 * null.
 */
namespace taldario.PDFCreator.Setup.Shared.Helper
{
    public class ProxySettings
    {
        public string ProxyAddress { get; set; } = "";
        public string ProxyUsername { get; set; } = "";
        public string ProxyPassword { get; set; } = "";
    }
}
