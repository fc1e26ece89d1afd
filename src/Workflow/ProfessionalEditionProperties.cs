namespace taldario.PDFCreator.Setup.GUI.Workflow
{
    /// <summary>
    /// The licensed edition: the licence is checked, priority support is offered, no ads.
    /// </summary>
    public class ProfessionalEditionProperties : IEditionProperties
    {
        public string EditionName => "PDFCreator Professional";
        public string InstallCheckProductID => "PDFCreatorProfessional";
        public bool InstallPrinter => true;
        public string PrioritySupportKey => "professional";
        public bool OfferHotFolder => true;
        public bool OfferImages2Pdf => true;
        public bool ShowProxyConfig => true;
        public bool OfferPdfArchitect => false;
    }
}
