/*
 * A launch condition that blocks setup when a server edition is registered on the machine. A
 * missing key, a missing value or an empty string all count as not installed and give Success. Any
 * other value is logged, stored in the shared setup status and returned as
 * PDFCreatorServerInstalled.
 */
using Microsoft.Win32;
using NLog;

namespace taldario.PDFCreator.Setup.GUI.LaunchConditions
{
    /// <summary>
    /// Fails when the server edition is installed; it records its folder as ApplicationPath
    /// under HKLM ServerRegistryPath.
    /// </summary>
    public class PDFCreatorServerInstalled : ILaunchCondition
    {
        public const string ServerRegistryPath = @"SOFTWARE\taldario\PDFCreator Server\Program";
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        private readonly ISetupStatusProvider _setupStatusProvider;

        public PDFCreatorServerInstalled(ISetupStatusProvider setupStatusProvider)
        {
            _setupStatusProvider = setupStatusProvider;
        }

        public ExitReason CheckCondition(bool isInteractive)
        {
            // OpenSubKey returns null when the key is absent, and the null-conditional chain then
            // hands null to IsNullOrEmpty, so the check passes.
            using (var key = Registry.LocalMachine.OpenSubKey(ServerRegistryPath))
            {
                if (string.IsNullOrEmpty(key?.GetValue("ApplicationPath")?.ToString()))
                    return ExitReason.Success;
            }

            Logger.Error("The server edition is installed");
            _setupStatusProvider.Status.ExitReason = ExitReason.PDFCreatorServerInstalled;
            return ExitReason.PDFCreatorServerInstalled;
        }
    }
}
