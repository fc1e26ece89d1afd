/*
 * Builds the query string of one install statistics report from the run's properties and the
 * machine's runtime properties. It appends that query to the configured address and sends it
 * through the web request sender with the proxy settings. The trimmed response is wrapped as the
 * install id. The two nested enums describe how and why the setup ended, and each travels in the
 * report as its member name.
 */
using System;
using System.Configuration;
using System.Globalization;
using System.Linq;
using taldario.PDFCreator.Setup.GUI.Interfaces;

namespace taldario.PDFCreator.Setup.Shared.Helper
{
    /// <summary>
    /// Sends the install statistics as one GET request to the InstallCheckUrl setting; the
    /// response body is the install id.
    /// </summary>
    public class InstallCheckHelper
    {
        public enum ExitReason
        {
            None,
            TerminalServerEditionIsRequired,
            PDFCreatorServerInstalled
        }

        public enum ExitStatus
        {
            Success,
            Warning,
            CriticalError,
            Cancel
        }

        private readonly SetupRuntimeProperties _runtimeProperties;
        private readonly IWebRequestSender _webRequestSender;
        private readonly ILogger _logger;

        public InstallCheckHelper(SetupRuntimeProperties runtimeProperties, IWebRequestSender webRequestSender, ILogger logger)
        {
            _runtimeProperties = runtimeProperties;
            _webRequestSender = webRequestSender;
            _logger = logger;
        }

        public InstallCheckResult RunInstallCheck(InstallCheckProperties properties)
        {
            var r = _runtimeProperties;
            // A missing InstallCheckUrl setting concatenates as empty, leaving a relative "?..."
            // address.
            var url = ConfigurationManager.AppSettings["InstallCheckUrl"] + "?" + BuildQuery(properties);
            _logger.Log("Install check: " + url);

            // Surrounding whitespace, such as a trailing newline, is trimmed before the response
            // is used as the id.
            var installId = _webRequestSender.Get(url, r.ProxyAddress, r.ProxyUsername, r.ProxyPassword).Trim();
            _logger.Log("Install id: " + installId);
            return new InstallCheckResult(installId);
        }

        /// <summary>
        /// The proxy credentials only route the request and are never sent.
        /// </summary>
        private string BuildQuery(InstallCheckProperties p)
        {
            var r = _runtimeProperties;
            // The array fixes the order of the parameters in the query. The last two ask Kernel32
            // for the system and user UI language ids.
            var values = new (string Name, object Value)[]
            {
                ("productId", p.ProductId),
                ("version", p.ApplicationVersion),
                ("language", p.SetupLanguage),
                ("source", p.Source),
                ("medium", p.Medium),
                ("campaign", p.Campaign),
                ("update", p.IsUpdate),
                ("pdfArchitectSelected", p.PdfArchitectSelected),
                ("secondChance", p.SecondChanceSelection),
                ("pdfArchitectAlreadyInstalled", p.PdfArchitectAlreadyInstalled),
                ("advancedSettings", p.OpenedAdvancedSettings),
                ("exitStatus", p.ExitStatus),
                ("lastStep", p.LastStep),
                ("duration", p.DurationInSeconds),
                ("pageCount", p.SetupPageCount),
                ("exitReason", p.ExitReason),
                ("proxy", r.ProxyAddress),
                ("latestPdfArchitectInstalled", r.LatestPdfArchitectInstalled),
                ("pdfArchitectVersion", r.InstalledPdfArchitectVersion),
                ("components", r.Components),
                ("setupMode", r.SetupMode),
                ("os64Bit", r.Is64BitOperatingSystem),
                ("osLanguage", r.Kernel32.GetSystemDefaultUILanguage()),
                ("userLanguage", r.Kernel32.GetUserDefaultUILanguage())
            };

            // Each value is formatted with the invariant culture and percent-encoded. A bool
            // becomes True or False, a null becomes empty, and a Version such as 4.2.0 stays
            // 4.2.0. For example, productId X and exit status Warning give
            // productId=X&...&exitStatus=Warning.
            return string.Join("&", values.Select(v =>
                v.Name + "=" + Uri.EscapeDataString(Convert.ToString(v.Value, CultureInfo.InvariantCulture))));
        }
    }
}
