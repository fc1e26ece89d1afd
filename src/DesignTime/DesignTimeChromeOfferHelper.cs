/*
 * Design-time Chrome offer helper that always reports the Chrome checkbox as shown.
 */
using System.Diagnostics.CodeAnalysis;
using taldario.PDFCreator.Setup.GUI.Helper;

namespace taldario.PDFCreator.Setup.GUI.DesignTime
{
    [ExcludeFromCodeCoverage]
    public class DesignTimeChromeOfferHelper : IChromeOfferHelper
    {
        public bool ShowChromeCheckbox => true;
    }
}
