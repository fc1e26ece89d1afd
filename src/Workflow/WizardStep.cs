/*
 * Adapts a view model and its page into a workflow step. The constructor binds the page to the
 * view model. The close button behaviour, the required check and the execution are all passed on
 * to the view model.
 */
using System.Threading.Tasks;
using System.Windows.Controls;

namespace taldario.PDFCreator.Setup.GUI.Workflow
{
    /// <summary>
    /// A wizard page with the view model that decides and runs its step.
    /// </summary>
    public class WizardStep : IWorkflowStep
    {
        public WizardStep(WorkflowStep stepId, IWorkflowViewModel viewModel, UserControl windowContent)
        {
            StepId = stepId;
            ViewModel = viewModel;
            WindowContent = windowContent;
            WindowContent.DataContext = viewModel;
        }

        public WorkflowStep StepId { get; }

        public IWorkflowViewModel ViewModel { get; }

        public UserControl WindowContent { get; }

        /// <summary>
        /// Asked again on each read, so the result follows the view model's current state.
        /// </summary>
        public CloseButtonAction CloseButtonAction => ViewModel.CloseButton();

        public bool IsStepRequired(UserInput userInput) => ViewModel.IsStepRequired(userInput);

        /// <summary>
        /// The returned task is the view model's own; awaiting the step waits for the view model to
        /// finish.
        /// </summary>
        public Task ExecuteStep(UserInput userInput) => ViewModel.ExecuteWorkflowStep(userInput);
    }
}
