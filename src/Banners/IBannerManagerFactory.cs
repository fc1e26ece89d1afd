/*
 * Lets callers obtain a banner manager for a two-letter language code.
 */
using taldario.Banners;

namespace taldario.PDFCreator.Setup.GUI.Banners
{
    public interface IBannerManagerFactory
    {
        IBannerManager BuildBannerManager(string languageIso2);
    }
}
