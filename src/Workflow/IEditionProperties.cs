namespace taldario.PDFCreator.Setup.GUI.Workflow
{
    /// <summary>
    /// What the edition built into this setup offers.
    /// </summary>
    public interface IEditionProperties
    {
        string EditionName { get; }
        string InstallCheckProductID { get; }
        bool InstallPrinter { get; }
        string PrioritySupportKey { get; }
        bool OfferHotFolder { get; }
        bool OfferImages2Pdf { get; }
        bool ShowProxyConfig { get; }
        bool OfferPdfArchitect { get; }
    }
}
