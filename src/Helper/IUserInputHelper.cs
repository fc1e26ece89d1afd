/*
 * Builds a default user input and clears selections that the edition or the machine does not
 * allow.
 */
using taldario.PDFCreator.Setup.GUI.Workflow;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public interface IUserInputHelper
    {
        UserInput GenerateDefaultUserInput();
        void ApplyRestrictions(UserInput userInput);
    }
}
