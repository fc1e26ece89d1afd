/*
 * Runs the install for a user input and returns an install result, raising events with progress
 * counts and the current action text; VersionString and LogFile describe the setup.
 */
using System;
using System.Threading.Tasks;
using taldario.PDFCreator.Setup.GUI.Workflow;

namespace taldario.PDFCreator.Setup.GUI.Installer
{
    public interface ISetupRunner
    {
        void InitSetup();
        string VersionString { get; }
        string LogFile { get; }
        Task<InstallResult> RunInstall(UserInput userInput);
        event EventHandler<ProgressEventArgs>? ProgressPercentageChanged;
        event EventHandler<string>? CurrentActionChanged;
    }
}
