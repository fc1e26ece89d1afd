// Stands in for the ad banner library's manager: there is no banner service, so it loads nothing
// and has no banner to show.
using System.Threading.Tasks;

namespace taldario.Banners
{
    public class BannerManager : IBannerManager
    {
        public void LoadBanners()
        {
        }

        public Task<IBanner> GetRandomBanner(string slot)
        {
            return Task.FromResult<IBanner>(null);
        }
    }
}
