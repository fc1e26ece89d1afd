/*
 * Immutable outcome of an install: the numeric exit code, the ExitReason and the setup result, all
 * set once at construction.
 */
using taldario.PDFCreator.Setup.GUI.Workflow;

namespace taldario.PDFCreator.Setup.GUI.Installer
{
    public class InstallResult
    {
        public InstallResult(int exitCode, ExitReason exitReason, SetupResult setupResult)
        {
            ExitCode = exitCode;
            ExitReason = exitReason;
            SetupResult = setupResult;
        }

        public int ExitCode { get; }
        public ExitReason ExitReason { get; }
        public SetupResult SetupResult { get; }
    }
}
