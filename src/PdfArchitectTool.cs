/*
 * Works with PDF Architect: it finds an installed copy through the Windows Uninstall registry
 * entries, copies the bundled installer into the PDFCreator install folder and starts it silently,
 * and writes campaign values under the product's Links key in HKLM. Registry values are written
 * only where none exist yet. The background install swallows every failure, so the setup never
 * shows an error for it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Security;
using Microsoft.Win32;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Helper;
using taldario.PDFCreator.Setup.Shared;
using taldario.PDFCreator.Setup.Shared.Helper;
using SystemInterface.IO;

namespace taldario.PDFCreator.Setup.GUI
{
    public class PdfArchitectTool : IPdfArchitectTool
    {
        private readonly IRuntimeFileLocationProvider _runtimeFileLocationProvider;
        private readonly IProcessStarter _processStarter;

        /// <summary>
        /// Item1 serves both as the display-name prefix searched in the Uninstall entries and as
        /// the key name under SOFTWARE; Item2 is the executable expected in the install location.
        /// </summary>
        private readonly Tuple<string, string> _pdfArchitectCandidate =
            new Tuple<string, string>("PDF Architect 7", "architect.exe");

        public PdfArchitectTool(IRuntimeFileLocationProvider runtimeFileLocationProvider, IProcessStarter processStarter)
        {
            _runtimeFileLocationProvider = runtimeFileLocationProvider;
            _processStarter = processStarter;
        }

        public bool IsInstalled()
        {
            // This is true only when a matching entry was found and its executable exists on disk.
            return DoGetInstallationPath() != null;
        }

        public void CopyAndInstallInBackground(UserInput userInput)
        {
            var setupParameters = "/quiet" // no interaction
                                + " /run_application=0" // do not run pdfa after setup
                                + " /default_application=0" // do not set pdfa as default pdf application
                                + " /desktop_shortcut=1" // create shortcut (checkbox)
                                + " /enable_automatic_updates=yes" // enable automatic updates
                                + " /win_explorer_integration"; // installs the viewer as default viewer and adds explorer integration

            try
            {
                // Copying and starting share one try block, so a failed copy means no process is
                // started.
                var architectInstallLocation = CopyInstallerToInstallDir(userInput);
                var startInfo = new ProcessStartInfo(architectInstallLocation, setupParameters);
                _processStarter.StartWithSameElevation(startInfo);
            }
            catch
            {
                // only start a background installation, no error message box allowed
            }
        }

        public string CopyInstallerToInstallDir(UserInput userInput)
        {
            var runtimeArchitectPath = _runtimeFileLocationProvider.ArchitectInstallerPath;

            // The installer goes into a "PDF Architect" subfolder of the chosen install directory.
            // CreateDirectory does nothing when the folder exists, and Copy overwrites an earlier
            // installer.
            var architectInstallLocation = PathSafe.Combine(userInput.InstallDirectory, "PDF Architect");
            Directory.CreateDirectory(architectInstallLocation);

            var architectInstallFilename = "architect-setup.exe";
            var targetInstallerPath = PathSafe.Combine(architectInstallLocation, architectInstallFilename);
            File.Copy(runtimeArchitectPath, targetInstallerPath, true);

            return targetInstallerPath;
        }

        private void SetValueIfNotPresent(string subKey, string name, string value)
        {
            // Null or blank values are skipped, and an existing non-empty value is kept, so the
            // first value written stays.
            if (string.IsNullOrWhiteSpace(value))
                return;

            var path = "HKEY_LOCAL_MACHINE\\" + subKey;
            var currentValue = Registry.GetValue(path, name, null)?.ToString();
            if (string.IsNullOrEmpty(currentValue))
            {
                Registry.SetValue(path, name, value);
            }
        }

        private void EnsureKeyExists(RegistryKey baseKey, string subkey)
        {
            try
            {
                // This creates or opens the key and closes it at once; failures here are ignored,
                // and the later writes go ahead anyway.
                baseKey.CreateSubKey(subkey)?.Dispose();
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Ensures the Links key exists, then writes cmp, key1 and key2, each only if it is not
        /// already set.
        /// </summary>
        public void SetCmpValues(PdfArchitectParameters parameters)
        {
            // Only NullReferenceException is caught here; other exceptions, such as those from
            // registry access, reach the caller.
            try
            {
                var productName = _pdfArchitectCandidate.Item1;
                const string productKey = "Links";
                var softwareKey = "SOFTWARE\\" + productName;
                var linksRegistryKey = softwareKey + "\\" + productKey;

                EnsureKeyExists(Registry.LocalMachine, linksRegistryKey);
                SetValueIfNotPresent(linksRegistryKey, "cmp", parameters.Campaign);
                SetValueIfNotPresent(linksRegistryKey, "key1", parameters.Key1);
                SetValueIfNotPresent(linksRegistryKey, "key2", parameters.Key2);
            }
            catch (NullReferenceException)
            {
            }
        }

        private string DoGetInstallationPath()
        {
            try
            {
                // An IOException while reading the registry counts as not installed.
                var installPath = TryFindInstallationPath(_pdfArchitectCandidate.Item1, _pdfArchitectCandidate.Item2);
                if (installPath != null)
                    return installPath;
            }
            catch (IOException)
            {
            }

            return null;
        }

        private string TryFindInstallationPath(string msiDisplayName, string applicationExeName)
        {
            var rootKeyPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
            using (RegistryKey rootKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default)
                    .OpenSubKey(rootKeyPath))
            {
                // The first entry that passes every check decides the result, and entries after it
                // are not examined.
                foreach (string subKeyName in rootKey.GetSubKeyNames())
                {
                    try
                    {
                        using (RegistryKey subKey = rootKey.OpenSubKey(subKeyName))
                        {
                            var displayName = subKey?.GetValue("DisplayName");
                            if (displayName == null)
                                continue;

                            var displayNameString = displayName.ToString();
                            // "PDF Architect 7 Pro" matches the prefix case-insensitively, but any
                            // name containing "Enterprise" (case-sensitive) is rejected. The
                            // publisher must contain "taldario" and an install location must be
                            // set. An entry with no Publisher throws on ToString and is skipped by
                            // the catch below.
                            if (displayNameString.StartsWith(msiDisplayName, StringComparison.OrdinalIgnoreCase) &&
                                !displayNameString.Contains("Enterprise") &&
                                subKey.GetValue("Publisher").ToString().Contains("taldario") &&
                                subKey.GetValue("InstallLocation") != null)
                            {
                                var assumedProgramPath = Path.Combine(subKey.GetValue("InstallLocation").ToString(), applicationExeName);
                                if (System.IO.File.Exists(assumedProgramPath))
                                    return assumedProgramPath;
                                // A match whose executable is missing ends the search with null
                                // instead of trying later entries.
                                return null;
                            }
                        }
                    }
                    catch
                    {
                        // An entry that cannot be read is skipped, and the search moves on to the
                        // next one.
                    }
                }
            }

            return null;
        }
    }
}
