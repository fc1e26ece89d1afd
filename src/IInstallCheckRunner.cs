/*
 * Offers a check-data initialization and a check run over a user input.
 */
using taldario.PDFCreator.Setup.GUI.Workflow;

namespace taldario.PDFCreator.Setup.GUI
{
    public interface IInstallCheckRunner
    {
        void InitializeInstallCheckData();
        void Run(UserInput userInput);
    }
}
