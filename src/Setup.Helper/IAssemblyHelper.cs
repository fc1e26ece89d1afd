/*
 * Declares the lookup of the directory holding this helper assembly.
 */
namespace taldario.PDFCreator.Setup.Helper
{
    public interface IAssemblyHelper
    {
        string GetAssemblyDirectory();
    }
}
