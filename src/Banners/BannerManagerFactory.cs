using taldario.Banners;

namespace taldario.PDFCreator.Setup.GUI.Banners
{
    public class BannerManagerFactory : IBannerManagerFactory
    {
        /// <summary>
        /// The stand-in manager has no banners in any language.
        /// </summary>
        public IBannerManager BuildBannerManager(string languageIso2)
        {
            return new BannerManager();
        }
    }
}
