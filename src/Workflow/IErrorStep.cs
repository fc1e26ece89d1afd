/*
 * A workflow step that can also show a given exception asynchronously.
 */
using System;
using System.Threading.Tasks;

namespace taldario.PDFCreator.Setup.GUI.Workflow
{
    public interface IErrorStep : IWorkflowStep
    {
        Task ShowError(Exception exception);
    }
}
