/*
 * Tells whether the setup should show the Chrome checkbox.
 */
namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public interface IChromeOfferHelper
    {
        bool ShowChromeCheckbox { get; }
    }
}
