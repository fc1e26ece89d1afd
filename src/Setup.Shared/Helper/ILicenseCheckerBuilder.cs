/*
 * Declares obtaining the online licence checker and the offline activator for an edition.
 */
using taldario.LicenseValidator.Interface;

namespace taldario.PDFCreator.Setup.Shared.Helper
{
    public interface ILicenseCheckerBuilder
    {
        ILicenseChecker GetLicenseChecker(ProxySettings proxySettings);
        IOfflineActivator GetOfflineActivator();
    }
}
