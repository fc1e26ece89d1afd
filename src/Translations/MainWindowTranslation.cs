/*
 * Texts owned by the main window: the cancel confirmation, the shared button labels and the proxy
 * field labels, which the overlay views use.
 */
using taldario.Translatable;

namespace taldario.PDFCreator.Setup.GUI.Translations
{
    public class MainWindowTranslation : ITranslatable
    {
        /// <summary>
        /// Question asked before the setup is cancelled from the close button.
        /// </summary>
        public string CloseAndCancel { get; private set; } = "Do you really want to cancel the setup?";
        public string Yes { get; private set; } = "Yes";
        public string No { get; private set; } = "No";
        public string OK { get; private set; } = "OK";
        public string Cancel { get; private set; } = "Cancel";
        public string Retry { get; private set; } = "Retry";
        public string MoreInfo { get; private set; } = "More info";
        /// <summary>
        /// Field labels for the proxy overlay. The start page has its own ProxySettings text for
        /// opening it.
        /// </summary>
        public string ProxyAddress { get; private set; } = "Proxy address";
        public string ProxyUsername { get; private set; } = "User name";
        public string ProxyPassword { get; private set; } = "Password";
    }
}
