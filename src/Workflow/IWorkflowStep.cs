/*
 * Describes one workflow step: its ID, view model, WPF content, close-button action, whether the
 * given user input needs it, and how it runs.
 */
using System.Threading.Tasks;
using System.Windows.Controls;

namespace taldario.PDFCreator.Setup.GUI.Workflow
{
    public interface IWorkflowStep
    {
        WorkflowStep StepId { get; }

        IWorkflowViewModel ViewModel { get; }

        UserControl WindowContent { get; }

        bool IsStepRequired(UserInput userInput);

        CloseButtonAction CloseButtonAction { get; }

        Task ExecuteStep(UserInput userInput);
    }
}
