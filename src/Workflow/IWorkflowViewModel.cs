/*
 * Holds a step's logic: whether the user input requires it, running it, and the close-button
 * action.
 */
using System.Threading.Tasks;

namespace taldario.PDFCreator.Setup.GUI.Workflow
{
    public interface IWorkflowViewModel
    {
        bool IsStepRequired(UserInput userInput);

        Task ExecuteWorkflowStep(UserInput userInput);

        CloseButtonAction CloseButton();
    }
}
