/*
 * Wraps an MSI setup run: StartInstall takes MSI parameters, and the ActionStarted,
 * ProgressChanged and SetupComplete events signal changes to the current action name, to the
 * progress position and total, and to the final state held in MsiErrorCode and LogFile.
 */
using System;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public interface IWixSharpSetup
    {
        bool IsCurrentlyInstalled { get; set; }
        string? CurrentActionName { get; }
        int ProgressCurrentPosition { get; }
        int ProgressTotal { get; }
        string? ProductVersion { get; }
        string? LogFile { get; }
        int MsiErrorCode { get; }
        void StartInstall(string msiParams);
        void InitSetup();
        event EventHandler? ActionStarted;
        event EventHandler? ProgressChanged;
        event EventHandler? SetupComplete;
    }
}
