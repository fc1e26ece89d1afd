/*
 * Wraps the error page as a wizard step with the fixed ErrorStep id and passes ShowError on to its
 * view model.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Controls;
using taldario.PDFCreator.Setup.GUI.ViewModels;

namespace taldario.PDFCreator.Setup.GUI.Workflow
{
    public class ErrorStep : WizardStep, IErrorStep
    {
        private readonly ErrorViewModel _viewModel;

        public ErrorStep(ErrorViewModel viewModel, UserControl windowContent)
            : base(WorkflowStep.ErrorStep, viewModel, windowContent)
        {
            // The base class also binds the page to this view model as its DataContext.
            _viewModel = viewModel;
        }

        public Task ShowError(Exception exception) => _viewModel.ShowError(exception);
    }
}
