/*
 * Declares the paths of files the setup uses at run time: installers, helper program, licence
 * text.
 */
namespace taldario.PDFCreator.Setup.Helper
{
    public interface IRuntimeFileLocationProvider
    {
        string ArchitectInstallerPath { get; }
        string PrinterHelperPath { get; }
        string LicenseMarkdownFile { get; }
        string MsiFilePath { get; }
    }
}
