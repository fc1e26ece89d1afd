/*
 * Applies the command-line arguments to the given user input.
 */
using taldario.PDFCreator.Setup.GUI.Workflow;

namespace taldario.PDFCreator.Setup.GUI
{
    public interface ICommandLineHelper
    {
        void Evaluate(UserInput userInput, string[] args);
    }
}
