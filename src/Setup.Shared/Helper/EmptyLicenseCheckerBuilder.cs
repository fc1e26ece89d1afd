using taldario.LicenseValidator.Interface;

namespace taldario.PDFCreator.Setup.Shared.Helper
{
    /// <summary>
    /// The builder of an edition without a licence: callers test for this type and skip the licence check.
    /// </summary>
    public class EmptyLicenseCheckerBuilder : ILicenseCheckerBuilder
    {
        public ILicenseChecker GetLicenseChecker(ProxySettings proxySettings)
        {
            return null;
        }

        public IOfflineActivator GetOfflineActivator()
        {
            return null;
        }
    }
}
