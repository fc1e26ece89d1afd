// Stand-in for WixSharp.UI.GenericSetup (needs msi.dll): installs a text package of Name=Value lines by recording it in the registry.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.Win32;
using WixSharp.CommonTasks;
using taldario.PDFCreator.Setup.Shared;

namespace WixSharp.UI
{
    public class GenericSetup
    {
        internal const string UninstallPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
        private readonly Dictionary<string, string> _package;
        private readonly string _productCode;

        public GenericSetup(string msiFile)
        {
            _package = File.ReadAllLines(msiFile).Select(l => l.Split(new[] { '=' }, 2)).Where(p => p.Length == 2)
                .ToDictionary(p => p[0].Trim(), p => p[1].Trim());
            _productCode = new Guid(_package["ProductCode"]).ToString("B").ToUpperInvariant();
            ProductVersion = _package["ProductVersion"];
            LogFile = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(msiFile) + ".log");
            // Windows Installer's uninstall key exists on every Windows; an emulated registry gets it here.
            Registry.LocalMachine.CreateSubKey(UninstallPath).Dispose();
            using (var key = Registry.LocalMachine.OpenSubKey(UninstallPath + "\\" + _productCode))
                IsCurrentlyInstalled = key != null;
        }

        public bool IsCurrentlyInstalled { get; set; }
        public string? CurrentActionName { get; private set; }
        public int ProgressCurrentPosition { get; private set; }
        public int ProgressTotal { get; private set; }
        public string? ProductVersion { get; }
        public string? LogFile { get; }
        public int MsiErrorCode { get; private set; }

        public event EventHandler? ActionStarted;
        public event EventHandler? ProgressChanged;
        public event Action? SetupComplete;

        public void StartInstall(string msiParams)
        {
            Task.Run(() =>
            {
                var log = new List<string> { $"MSI ({ProductVersion}): installing with {msiParams}" };
                var installDir = Regex.Match(msiParams ?? "", "INSTALLDIR=\"([^\"]*)\"").Groups[1].Value;
                // The exit code comes from the package's optional ExitCode line, 0 when absent,
                // whereas WixSharp gets it from Windows Installer; any code but 0, 1641 or 3010
                // runs only InstallValidate.
                var exitCode = _package.TryGetValue("ExitCode", out var code) ? int.Parse(code) : 0;
                // These actions only create the install folder and write registry values; no
                // package files are copied, as a Windows Installer install would do.
                var steps = new (string Name, Action Run)[]
                {
                    ("InstallValidate", () => { }),
                    ("InstallFiles", () => { if (installDir != "") Directory.CreateDirectory(installDir); }),
                    ("WriteRegistryValues", () => Register(installDir)),
                    ("InstallFinalize", () => IsCurrentlyInstalled = true)
                };
                // Progress here counts these four steps, not the progress ticks Windows Installer
                // reports.
                ProgressTotal = steps.Length;
                ProgressCurrentPosition = 0;
                try
                {
                    // A failing package stops after validation and leaves nothing behind.
                    foreach (var step in exitCode == 0 || exitCode == 1641 || exitCode == 3010 ? steps : steps.Take(1))
                    {
                        CurrentActionName = step.Name;
                        log.Add("Action start: " + step.Name);
                        ActionStarted?.Invoke(this, EventArgs.Empty);
                        step.Run();
                        ProgressCurrentPosition++;
                        ProgressChanged?.Invoke(this, EventArgs.Empty);
                    }
                }
                catch (Exception ex)
                {
                    log.Add(ex.Message);
                    exitCode = 1603;
                }
                MsiErrorCode = exitCode;
                log.Add("MSI: installation completed with exit code " + exitCode);
                File.WriteAllLines(LogFile, log);
                SetupComplete?.Invoke();
            });
        }

        private void Register(string installDir)
        {
            using (var uninstall = Registry.LocalMachine.CreateSubKey(UninstallPath))
            {
                // A major upgrade removes the other products of the same upgrade code.
                foreach (var other in AppSearch.GetRelatedProducts(_package["UpgradeCode"]))
                    if (!other.Equals(_productCode, StringComparison.OrdinalIgnoreCase))
                        uninstall.DeleteSubKeyTree(other);
                using (var key = uninstall.CreateSubKey(_productCode))
                {
                    key.SetValue("DisplayVersion", ProductVersion);
                    key.SetValue("UpgradeCode", _package["UpgradeCode"]);
                }
            }
            using (var program = Registry.LocalMachine.CreateSubKey(ProjectConstants.RegistrySettingsPath))
                if (installDir != "")
                    program.SetValue("ApplicationPath", installDir);
        }
    }
}
