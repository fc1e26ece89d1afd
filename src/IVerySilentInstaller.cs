/*
 * Runs the install from a user input asynchronously and returns the exit reason.
 */
using System.Threading.Tasks;
using taldario.PDFCreator.Setup.GUI.Workflow;

namespace taldario.PDFCreator.Setup.GUI
{
    public interface IVerySilentInstaller
    {
        Task<ExitReason> Run(UserInput userInput);
    }
}
