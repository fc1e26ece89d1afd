/*
 * Shows the setup window for a user input and returns the exit reason.
 */
using taldario.PDFCreator.Setup.GUI.Workflow;

namespace taldario.PDFCreator.Setup.GUI
{
    public interface IMainWindowLauncher
    {
        ExitReason LaunchMainWindow(UserInput userInput);
    }
}
