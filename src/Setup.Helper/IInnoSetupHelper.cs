/*
 * Declares the check for an older Inno Setup install of the product.
 */
namespace taldario.PDFCreator.Setup.Helper
{
    public interface IInnoSetupHelper
    {
        bool IsPdfcreatorInnoSetupInstalled();
    }
}
