namespace taldario.PDFCreator.Setup.GUI
{
    /// <summary>
    /// Result of a setup run; the process exit code is its number, so Success is 0.
    /// </summary>
    public enum ExitReason
    {
        Unknown = -1,
        Success = 0,
        SameOrHigherVersionInstalled,
        TerminalServerEditionIsRequired,
        PDFCreatorServerInstalled,
        GenericMsiError,
        MsiUninstallFailed,
        PrinterError,
        LicenseCheckFailed,
        NoAccessToInstallPath,
        InvalidServiceLogon
    }
}
