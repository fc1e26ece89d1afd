/*
 * Declares checking for PDF Architect, copying its installer into the install directory,
 * installing it in the background and passing parameters through SetCmpValues.
 */
using taldario.PDFCreator.Setup.GUI;
using taldario.PDFCreator.Setup.GUI.Workflow;

namespace taldario.PDFCreator.Setup.Shared.Helper
{
    public interface IPdfArchitectTool
    {
        bool IsInstalled();
        void CopyAndInstallInBackground(UserInput userInput);
        string CopyInstallerToInstallDir(UserInput userInput);
        void SetCmpValues(PdfArchitectParameters parameters);
    }
}
