/*
 * Looks up the installed PDF Architect 7 by scanning the machine-wide uninstall entries in the
 * registry and returns the version that the matching entry records. The first matching sub-key
 * wins. Null comes back when the uninstall key is absent or no entry matches.
 */
using System;
using Microsoft.Win32;
using taldario.PDFCreator.Setup.Shared.Interfaces;

namespace taldario.PDFCreator.Setup.Shared.Helper
{
    public class Tools : ITools
    {
        /// <summary>
        /// The DisplayVersion of the editor's uninstall entry, found as PdfArchitectTool finds it;
        /// null when there is none.
        /// </summary>
        public Version GetInstalledPdfArchitectVersion()
        {
            // HKLM is read through the process's default registry view. When several entries
            // match, the order in which the sub-keys are enumerated decides which one is returned.
            using (var rootKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall"))
            {
                if (rootKey == null)
                    return null;

                foreach (var subKeyName in rootKey.GetSubKeyNames())
                {
                    using (var subKey = rootKey.OpenSubKey(subKeyName))
                    {
                        // A sub-key that cannot be opened gives null here, and the
                        // null-conditional reads skip it instead of throwing.
                        var displayName = subKey?.GetValue("DisplayName")?.ToString();
                        var publisher = subKey?.GetValue("Publisher")?.ToString();
                        // Example: DisplayName "PDF Architect 7 Pro" with a Publisher containing
                        // "taldario" and DisplayVersion "7.1.2" returns 7.1.2. The prefix check
                        // ignores case, but the "Enterprise" and "taldario" checks do not. An
                        // unparsable DisplayVersion moves on to the next entry.
                        if (displayName != null && displayName.StartsWith("PDF Architect 7", StringComparison.OrdinalIgnoreCase) &&
                            !displayName.Contains("Enterprise") && publisher != null && publisher.Contains("taldario") &&
                            Version.TryParse(subKey.GetValue("DisplayVersion")?.ToString(), out var version))
                            return version;
                    }
                }
            }

            return null;
        }
    }
}
