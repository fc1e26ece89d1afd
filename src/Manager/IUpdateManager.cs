/*
 * Declares a cancellable asynchronous check that may also install an update it finds.
 */
using System.Threading;
using System.Threading.Tasks;

namespace taldario.PDFCreator.Setup.GUI.Manager
{
    public interface IUpdateManager
    {
        Task<bool> CheckAndMaybeInstallUpdate(CancellationToken cancellationToken);
    }
}
