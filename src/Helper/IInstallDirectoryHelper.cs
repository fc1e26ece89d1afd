/*
 * Prepares a chosen directory as the product folder and checks access to an install directory.
 */
namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public interface IInstallDirectoryHelper
    {
        string EnsurePDFCreatorFolder(string dir);
        bool CheckAccess(string installDirectory);
    }
}
