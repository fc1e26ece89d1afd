/*
 * Fixes the free edition's answers. It installs the printer and offers Images2PDF and PDF
 * Architect. It offers no HotFolder, shows no proxy settings and has an empty priority support
 * key.
 */
namespace taldario.PDFCreator.Setup.GUI.Workflow
{
    public class FreeEditionProperties : IEditionProperties
    {
        public string EditionName => "PDFCreator Free";
        public string InstallCheckProductID => "PDFCreator";
        public bool InstallPrinter => true;
        public string PrioritySupportKey => "";
        public bool OfferHotFolder => false;
        public bool OfferImages2Pdf => true;
        public bool ShowProxyConfig => false;
        public bool OfferPdfArchitect => true;
    }
}
