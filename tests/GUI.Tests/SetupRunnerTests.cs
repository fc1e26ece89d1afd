/*
 * Runs SetupRunner.RunInstall end to end against the local machine registry and a temp folder.
 * Runner writes a small package file of key=value lines with a version, a product code, the real
 * upgrade code and an optional extra line such as an exit code, and passes it to GenericSetup. The
 * constructor snapshots and deletes the uninstall, printer and settings keys so each test starts
 * from none. Dispose writes the snapshots back and removes the folder and its log. The runner's
 * action and progress events are recorded into lists that tests compare with expected sequences.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Win32;
using taldario.DataStorage;
using taldario.DataStorage.Storage;
using taldario.PDFCreator.Setup.GUI;
using taldario.PDFCreator.Setup.GUI.Helper;
using taldario.PDFCreator.Setup.GUI.Installer;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Helper;
using taldario.PDFCreator.Setup.Helper.Translations;
using taldario.PDFCreator.Setup.Shared;
using taldario.PDFCreator.Setup.Shared.Helper;
using WixSharp.CommonTasks;
using WixSharp.UI;
using Xunit;

namespace GUI.Tests
{
    [Collection("Registry")]
    public class SetupRunnerTests : IDisposable
    {
        private const string Uninstall = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
        /// <summary>
        /// Braced form, matching the uninstall entries written by Record and the AppSearch lookups.
        /// </summary>
        private readonly string _upgradeCode = ProjectConstants.UpgradeCode.ToString("B");
        /// <summary>
        /// A unique folder per test instance; Dispose also deletes a log file named after it.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "SetupRunnerTests" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Key path, its saved values and whether the key existed, one entry per snapshotted key.
        /// </summary>
        private readonly List<(string, Data, bool)> _saved = new List<(string, Data, bool)>();
        private readonly List<string> _actions = new List<string>();
        private readonly List<(int, int)> _progress = new List<(int, int)>();
        private readonly SetupRunnerTranslation _texts = new SetupRunnerTranslation();
        private readonly UserInput _userInput;

        public SetupRunnerTests()
        {
            foreach (var key in new[] { Uninstall, PrinterHelper.PrintersPath, ProjectConstants.RegistrySettingsPath })
            {
                var data = Data.CreateDataStorage();
                new RegistryStorage(RegistryHive.LocalMachine, key, true).ReadData(data);
                // The existed flag lets Dispose recreate a key that existed before, even if it
                // held nothing for WriteData to restore.
                _saved.Add((key, data, Registry.LocalMachine.OpenSubKey(key) != null));
                // With these keys gone, every test starts with no registered product, printers or
                // settings.
                Registry.LocalMachine.DeleteSubKeyTree(key, false);
            }
            Directory.CreateDirectory(_dir);
            _userInput = new UserInput { InstallDirectory = Path.Combine(_dir, "App"), LanguageIso2LetterCode = "en" };
        }

        public void Dispose()
        {
            foreach (var (key, data, existed) in _saved)
            {
                // Values are written back first; CreateSubKey then ensures a key that existed is
                // present again, and disposing the handle leaves the key in place.
                new RegistryStorage(RegistryHive.LocalMachine, key, true).WriteData(data);
                if (existed)
                    Registry.LocalMachine.CreateSubKey(key).Dispose();
            }
            Directory.Delete(_dir, true);
            File.Delete(_dir + ".log");
        }

        [Fact]
        public async Task RunInstall_InstallsPackageAndDefaultPrinter()
        {
            // The free edition does not offer the hot folder, so its restriction deselects it.
            _userInput.HotFolderIsSelected = true;
            var runner = Runner();
            var result = await runner.RunInstall(_userInput);

            Assert.Equal((0, ExitReason.Success, SetupResult.Success), (result.ExitCode, result.ExitReason, result.SetupResult));
            // Three actions in order: backup, package install, printer install; there is no
            // uninstall because nothing was registered.
            Assert.Equal(new[] { _texts.BackupSettingsAndPrinters, _texts.InstallingPDFCreator, _texts.InstallingPrinter }, _actions);
            // Four step reports from 1 to 4 of 4, then a final report of 90 out of 100.
            Assert.Equal(new[] { (1, 4), (2, 4), (3, 4), (4, 4), (90, 100) }, _progress);
            var log = File.ReadAllText(runner.LogFile);
            Assert.Contains("Action start: InstallFiles", log);
            // The free edition's restriction turns the selected hot folder into HOTFOLDER=0 on the
            // logged command line.
            Assert.Contains(" HOTFOLDER=0 ", log);
            // The package's ProductVersion line is what AppSearch finds registered under the
            // upgrade code afterwards.
            Assert.Equal(new Version(3, 1, 0, 7), AppSearch.GetProductVersionFromUpgradeCode(_upgradeCode));
            // Exactly one printer exists after the install, and its name is compared ignoring
            // case.
            Assert.Equal("PDFCreator", new PrinterHelper().GetPdfCreatorPrinters().Single(), true);
            // The install directory and the setup language are written to the settings key.
            using (var key = Registry.LocalMachine.OpenSubKey(ProjectConstants.RegistrySettingsPath))
                Assert.Equal(new object[] { _userInput.InstallDirectory, "en" }, new[] { key.GetValue("ApplicationPath"), key.GetValue("SetupLanguage") });
        }

        /// <summary>
        /// 3010 counts as success like 0; 1603 fails with GenericMsiError. In both cases the exit
        /// code is passed through unchanged, and the product stays registered only on success.
        /// </summary>
        [Theory]
        [InlineData(3010, ExitReason.Success, SetupResult.Success)]
        [InlineData(1603, ExitReason.GenericMsiError, SetupResult.Failed)]
        public async Task RunInstall_AcceptsOnlySuccessAndRebootCodes(int exitCode, ExitReason reason, SetupResult setupResult)
        {
            // The extra ExitCode line sets the code that the package run returns.
            var result = await Runner("ExitCode=" + exitCode).RunInstall(_userInput);

            Assert.Equal((exitCode, reason, setupResult), (result.ExitCode, result.ExitReason, result.SetupResult));
            Assert.Equal(reason == ExitReason.Success, AppSearch.GetRelatedProducts(_upgradeCode).Any());
        }

        [Fact]
        public async Task SameVersionInstalled_IsUninstalledAndItsPrintersAreAddedBack()
        {
            // A registered product with a random code but the package's version and upgrade code
            // must be uninstalled first.
            Record("{" + Guid.NewGuid() + "}");
            // Two printers on the product's port exist beforehand; both must be added back after
            // the uninstall and reinstall.
            foreach (var printer in new[] { "PDFCreator", "Invoices" })
                Registry.LocalMachine.CreateSubKey(PrinterHelper.PrintersPath + "\\" + printer).SetValue("Port", PrinterHelper.PdfCreatorPort);

            var result = await Runner().RunInstall(_userInput);

            Assert.Equal(ExitReason.Success, result.ExitReason);
            Assert.Contains(_texts.UninstallingPDFCreator, _actions);
            // Only the newly installed product remains under the upgrade code.
            Assert.Single(AppSearch.GetRelatedProducts(_upgradeCode));
            // Names are lower-cased and sorted, so case and enumeration order do not matter.
            Assert.Equal(new[] { "invoices", "pdfcreator" }, new PrinterHelper().GetPdfCreatorPrinters().Select(p => p.ToLower()).OrderBy(p => p));
        }

        [Fact]
        public async Task FailedUninstall_StopsBeforeTheInstall()
        {
            // A product code that is not a GUID makes the uninstall fail, and RunInstall returns
            // before installing.
            Record("NotAProductCode");

            var result = await Runner().RunInstall(_userInput);

            Assert.Equal((ExitReason.MsiUninstallFailed, SetupResult.Failed), (result.ExitReason, result.SetupResult));
            Assert.NotEqual(0, result.ExitCode);
            Assert.DoesNotContain(_texts.InstallingPDFCreator, _actions);
        }

        [Fact]
        public async Task PrinterFailure_IsSuccessWithProblems()
        {
            // No install folder: PrinterHelper.exe finds no installed product to add printers for.
            _userInput.InstallDirectory = "";

            var result = await Runner().RunInstall(_userInput);

            // The package install still succeeds, but the printer step returns -1, which is
            // reported as SuccessWithProblems.
            Assert.Equal((-1, ExitReason.PrinterError, SetupResult.SuccessWithProblems), (result.ExitCode, result.ExitReason, result.SetupResult));
            Assert.Empty(new PrinterHelper().GetPdfCreatorPrinters());
        }

        private SetupRunner Runner(string extraLine = "")
        {
            var package = Path.Combine(_dir, Path.GetFileName(_dir) + ".msi");
            // Each call writes a fresh product code; extraLine is empty by default and can add
            // settings such as ExitCode.
            File.WriteAllLines(package, new[] { "ProductVersion=3.1.0.7", "ProductCode={" + Guid.NewGuid() + "}", "UpgradeCode=" + _upgradeCode, extraLine });
            var starter = new ProcessStarter();
            // One Fakes instance serves as settings backup, as editor tool and as the tool given
            // to UserInputHelper.
            var fakes = new Fakes();
            var printers = new PrinterHelper();
            // GenericSetup is created lazily from the package path, so it is only built when the
            // runner first uses it.
            var runner = new SetupRunner(new SetupParamsHelper(), new InnoSetupHelper(), printers,
                new PrinterInstaller(new RuntimeFileLocationProvider(new AssemblyHelper()), starter, printers), fakes, fakes,
                new FreeEditionProperties(), new UserInputHelper(new DefaultInstallPathProvider(), new FreeEditionProperties(), fakes),
                new TranslationFactory(), new AppSearchWrapper(),
                new GenericSetupWrapper(new Lazy<GenericSetup>(() => new GenericSetup(package))), starter);
            // InitSetup runs before the handlers are attached, so any events it raises are not
            // recorded.
            runner.InitSetup();
            runner.CurrentActionChanged += (s, a) => _actions.Add(a);
            runner.ProgressPercentageChanged += (s, a) => _progress.Add((a.Current, a.Total));
            return runner;
        }

        /// <summary>
        /// Registers an uninstall entry under the given product code with the package's version and
        /// upgrade code.
        /// </summary>
        private void Record(string productCode)
        {
            using (var key = Registry.LocalMachine.CreateSubKey(Uninstall + "\\" + productCode))
            {
                key.SetValue("DisplayVersion", "3.1.0.7");
                key.SetValue("UpgradeCode", _upgradeCode);
            }
        }

        /// <summary>
        /// A settings backup that does nothing and an editor tool that reports nothing installed.
        /// </summary>
        private class Fakes : ISettingsBackup, IPdfArchitectTool
        {
            public void StoreSettings() { }
            public void RestoreSettings() { }
            public bool IsInstalled() => false;
            public void CopyAndInstallInBackground(UserInput userInput) { }
            public string CopyInstallerToInstallDir(UserInput userInput) => "";
            public void SetCmpValues(PdfArchitectParameters parameters) { }
        }
    }
}
