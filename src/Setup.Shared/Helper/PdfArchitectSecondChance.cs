namespace taldario.PDFCreator.Setup.Shared.Helper
{
    /// <summary>
    /// The choice recorded on the PDF Architect second-chance page, sent with the install statistics.
    /// </summary>
    public enum PdfArchitectSecondChance
    {
        NoArchitectSelectionMade,
        ArchitectSelectionYes
    }
}
