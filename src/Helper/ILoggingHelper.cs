/*
 * Starts logging and copies log files, the MSI log included, to a folder, given the run's user
 * input and exit reason.
 */
using taldario.PDFCreator.Setup.GUI.Workflow;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public interface ILoggingHelper
    {
        void InitLogging();
        void CopyLogFilesToFolder(UserInput userInput, ExitReason exitReason, string msiLogFile);
    }
}
