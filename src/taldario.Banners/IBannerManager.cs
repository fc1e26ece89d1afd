using System.Threading.Tasks;

namespace taldario.Banners
{
    public interface IBannerManager
    {
        void LoadBanners();

        /// <summary>
        /// A banner for the slot, or null when there is none to show.
        /// </summary>
        Task<IBanner> GetRandomBanner(string slot);
    }
}
