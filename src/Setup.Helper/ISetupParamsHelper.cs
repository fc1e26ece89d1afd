/*
 * Declares turning the user's setup choices into an MSI argument string.
 */
using taldario.PDFCreator.Setup.GUI.Workflow;

namespace taldario.PDFCreator.Setup.Helper
{
    public interface ISetupParamsHelper
    {
        string GetSetupArgs(UserInput userInput);
    }
}
