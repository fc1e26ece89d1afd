/*
 * Wraps the install id returned by the install statistics request.
 */
namespace taldario.PDFCreator.Setup.Shared.Helper
{
    public class InstallCheckResult
    {
        public InstallCheckResult(string installId)
        {
            InstallId = installId;
        }

        public string InstallId { get; }
    }
}
