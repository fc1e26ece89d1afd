/*
 * A launch condition that stops the other editions from installing on a terminal server. If the
 * edition name matches TerminalServerEditionName, it passes at once and skips the registry read.
 * Otherwise it reads TSAppCompat, and only when that value equals 1 does it log, write the failure
 * into the shared status and return it.
 */
using Microsoft.Win32;
using NLog;
using taldario.PDFCreator.Setup.GUI.Workflow;

namespace taldario.PDFCreator.Setup.GUI.LaunchConditions
{
    /// <summary>
    /// Fails on a terminal server (HKLM TerminalServerRegistryPath, TSAppCompat = 1) unless this is
    /// the terminal-server edition, known by its EditionName.
    /// </summary>
    public class TerminalServerEditionIsRequired : ILaunchCondition
    {
        public const string TerminalServerRegistryPath = @"SYSTEM\CurrentControlSet\Control\Terminal Server";
        public const string TerminalServerEditionName = "PDFCreator Terminal Server";
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        private readonly IEditionProperties _editionProperties;
        private readonly ISetupStatusProvider _setupStatusProvider;

        public TerminalServerEditionIsRequired(IEditionProperties editionProperties, ISetupStatusProvider setupStatusProvider)
        {
            _editionProperties = editionProperties;
            _setupStatusProvider = setupStatusProvider;
        }

        public ExitReason CheckCondition(bool isInteractive)
        {
            // The string comparison is ordinal and case-sensitive, so only the exact name
            // qualifies.
            if (_editionProperties.EditionName == TerminalServerEditionName || !IsTerminalServer())
                return ExitReason.Success;

            Logger.Error("This machine is a terminal server: the terminal server edition is required");
            _setupStatusProvider.Status.ExitReason = ExitReason.TerminalServerEditionIsRequired;
            return ExitReason.TerminalServerEditionIsRequired;
        }

        private bool IsTerminalServer()
        {
            using (var key = Registry.LocalMachine.OpenSubKey(TerminalServerRegistryPath))
            {
                // The pattern requires a boxed int, as a DWORD value is returned, so a missing
                // key, a missing value, a string value "1" or any number other than 1 all count as
                // no terminal server.
                return key?.GetValue("TSAppCompat") is int mode && mode == 1;
            }
        }
    }
}
