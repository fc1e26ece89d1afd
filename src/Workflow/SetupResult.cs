/*
 * Lists the outcomes of a finished setup. InstalledSuccessfully treats only Failed as
 * unsuccessful.
 */
namespace taldario.PDFCreator.Setup.GUI.Workflow
{
    public enum SetupResult
    {
        Success,
        SuccessWithProblems,
        Failed
    }
}
