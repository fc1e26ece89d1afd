/*
 * Creates licence-server clients: a new checker for each call, all sharing one key syntax checker,
 * and a new offline activator each time.
 */
using taldario.LicenseValidator;
using taldario.LicenseValidator.Interface;
using taldario.LicenseValidator.Interface.Tools;

namespace taldario.PDFCreator.Setup.Shared.Helper
{
    /// <summary>
    /// The builder of a licensed edition: hands out the licence-server clients.
    /// </summary>
    public class LicenseCheckerBuilder : ILicenseCheckerBuilder
    {
        /// <summary>
        /// One syntax checker per builder, shared by every checker it creates.
        /// </summary>
        private readonly ILicenseKeySyntaxChecker _syntaxChecker = new LicenseKeySyntaxChecker();

        public ILicenseChecker GetLicenseChecker(ProxySettings proxySettings)
        {
            return new LicenseServerChecker(proxySettings, _syntaxChecker);
        }

        public IOfflineActivator GetOfflineActivator()
        {
            return new LicenseServerOfflineActivator();
        }
    }
}
