/*
 * Checks a configured address for a newer setup and, once the user accepts the download, starts
 * that setup with this run's arguments. The text is parsed into keys, Version is compared with the
 * running version, and an UpdateDownloadInteraction is awaited before the temporary file is
 * launched with the same elevation. It returns true only when that setup was started; every
 * exception, cancellation and a missing key included, is logged and gives false.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using NLog;
using taldario.Obsidian.Trigger;
using taldario.PDFCreator.Setup.GUI.Interactions;
using taldario.PDFCreator.Setup.Helper;
using taldario.PDFCreator.Setup.Shared.Helper;

namespace taldario.PDFCreator.Setup.GUI.Manager
{
    /// <summary>
    /// Reads the update information (Name=Value lines: Version, Url, Md5) and offers a newer setup.
    /// </summary>
    public class UpdateManager : IUpdateManager
    {
        private readonly string _updateInfoUrl;
        private readonly string[] _commandLineArgs;
        private readonly IPDFCreatorVersionHelper _versionHelper;
        private readonly IInteractionRequest _interactionRequest;
        private readonly IProcessStarter _processStarter;

        private readonly Logger _logger = LogManager.GetCurrentClassLogger();

        public UpdateManager(string updateInfoUrl, string[] commandLineArgs, IPDFCreatorVersionHelper versionHelper,
            IInteractionRequest interactionRequest, IProcessStarter processStarter)
        {
            _updateInfoUrl = updateInfoUrl;
            _commandLineArgs = commandLineArgs;
            _versionHelper = versionHelper;
            _interactionRequest = interactionRequest;
            _processStarter = processStarter;
        }

        public async Task<bool> CheckAndMaybeInstallUpdate(CancellationToken cancellationToken)
        {
            try
            {
                string text;
                using (var webClient = new WebClient())
                using (cancellationToken.Register(webClient.CancelAsync))
                {
                    text = await webClient.DownloadStringTaskAsync(new Uri(_updateInfoUrl));
                }

                // Only the first '=' splits a line, so "Md5 = ab=cd" gives key Md5 and value
                // "ab=cd". Lines without '=' are dropped, keys ignore case, and a repeated key
                // makes ToDictionary throw.
                var values = text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(line => line.Split(new[] { '=' }, 2))
                    .Where(pair => pair.Length == 2)
                    .ToDictionary(pair => pair[0].Trim(), pair => pair[1].Trim(), StringComparer.OrdinalIgnoreCase);

                var onlineVersion = new Version(values["Version"]);
                if (onlineVersion <= _versionHelper.GetApplicationVersion())
                {
                    _logger.Info("No update: online version is {0}", onlineVersion);
                    return false;
                }

                // A cancellation that arrives after the download is still honoured here, before
                // the user is asked.
                cancellationToken.ThrowIfCancellationRequested();
                var interaction = new UpdateDownloadInteraction(onlineVersion, new Uri(values["Url"]).AbsoluteUri, values["Md5"]);
                interaction = await _interactionRequest.RaiseAsync(interaction);
                if (!interaction.Success)
                    return false;

                // Arguments containing a space are wrapped in quotes, so /DIR=C:\Program Files
                // becomes "/DIR=C:\Program Files" and stays one argument.
                var arguments = string.Join(" ", _commandLineArgs.Select(a => a.Contains(" ") ? "\"" + a + "\"" : a));
                _logger.Info("Starting update {0} {1}", interaction.TempSetupPath, arguments);
                _processStarter.StartWithSameElevation(interaction.TempSetupPath, arguments);
                return true;
            }
            catch (Exception ex)
            {
                _logger.Warn(ex, "The update check failed");
                return false;
            }
        }
    }
}
