/*
 * Supplies the install directory that the default user input starts with.
 */
namespace taldario.PDFCreator.Setup.GUI
{
    public interface IDefaultInstallPathProvider
    {
        string GetPath();
    }
}
