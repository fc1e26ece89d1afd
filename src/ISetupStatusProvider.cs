/*
 * Shares one setup status, where the launch conditions record an exit reason and the update flag.
 */
namespace taldario.PDFCreator.Setup.GUI
{
    public interface ISetupStatusProvider
    {
        SetupStatus Status { get; }
    }
}
