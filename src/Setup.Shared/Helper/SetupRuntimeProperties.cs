/*
 * Bundles the proxy settings, the PDF Architect install state, the component list, the setup mode
 * and the OS bitness, together with the ITools and Kernel32 helpers. Every value goes in through
 * the one constructor and every property is get-only, so the values are fixed once the object is
 * built. A changed proxy or mode needs a new instance.
 */
using System;
using taldario.PDFCreator.Setup.Shared.Interfaces;

namespace taldario.PDFCreator.Setup.Shared.Helper
{
    /// <summary>
    /// The machine and run facts sent with the install statistics, and the proxy to send them through.
    /// </summary>
    public class SetupRuntimeProperties
    {
        /// <summary>
        /// Each argument is stored as given. None is checked for null, so a null string or version
        /// passes straight through to whoever reads it.
        /// </summary>
        public SetupRuntimeProperties(string proxyAddress, string proxyUsername, string proxyPassword,
            bool latestPdfArchitectInstalled, Version installedPdfArchitectVersion, string components,
            SetupMode setupMode, bool is64BitOperatingSystem, ITools tools, Kernel32 kernel32)
        {
            ProxyAddress = proxyAddress;
            ProxyUsername = proxyUsername;
            ProxyPassword = proxyPassword;
            LatestPdfArchitectInstalled = latestPdfArchitectInstalled;
            InstalledPdfArchitectVersion = installedPdfArchitectVersion;
            Components = components;
            SetupMode = setupMode;
            Is64BitOperatingSystem = is64BitOperatingSystem;
            Tools = tools;
            Kernel32 = kernel32;
        }

        public string ProxyAddress { get; }
        public string ProxyUsername { get; }
        public string ProxyPassword { get; }
        public bool LatestPdfArchitectInstalled { get; }
        public Version InstalledPdfArchitectVersion { get; }
        public string Components { get; }
        public SetupMode SetupMode { get; }
        public bool Is64BitOperatingSystem { get; }
        public ITools Tools { get; }
        public Kernel32 Kernel32 { get; }
    }
}
