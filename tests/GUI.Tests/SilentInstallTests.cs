/*
 * Tests the launch conditions, the settings backup and the very silent installer's service logon
 * check, each on its own. Each condition reads the registry or a fake and returns an ExitReason.
 * As asserted, the conditions also write IsUpdate or the failure reason into the shared status.
 * Fakes serves as app search, version helper and edition at once, with the installed version and
 * edition name set per test. Tests that write the registry restore or delete their values in
 * finally blocks.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Microsoft.Win32;
using SystemWrapper.IO;
using taldario.PDFCreator.Setup.GUI;
using taldario.PDFCreator.Setup.GUI.Helper;
using taldario.PDFCreator.Setup.GUI.LaunchConditions;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared.Helper;
using Xunit;

namespace GUI.Tests
{
    [Collection("Registry")]
    public class SilentInstallTests
    {
        private readonly SetupStatusProvider _status = new SetupStatusProvider();

        [Theory]
        [InlineData(null, ExitReason.Success, false)]
        [InlineData("4.1.0.0", ExitReason.Success, true)]
        [InlineData("4.2.0.0", ExitReason.Success, false)]
        [InlineData("4.2.0.1", ExitReason.SameOrHigherVersionInstalled, false)]
        public void NewerVersion_FailsAndOlderIsAnUpdate(string installed, ExitReason expected, bool isUpdate)
        {
            var fakes = new Fakes { Installed = installed == null ? null : new Version(installed) };

            Assert.Equal(expected, new SameOrHigherVersionInstalled(fakes, fakes, _status).CheckCondition(false));
            Assert.Equal(isUpdate, _status.Status.IsUpdate);
            Assert.Equal(expected, _status.Status.ExitReason);
        }

        [Fact]
        public void ServerEditionInstalled_Fails()
        {
            var condition = new PDFCreatorServerInstalled(_status);
            // Without the server key the condition passes; after ApplicationPath is written it
            // fails and records the reason in the status.
            Assert.Equal(ExitReason.Success, condition.CheckCondition(false));
            try
            {
                Registry.LocalMachine.CreateSubKey(PDFCreatorServerInstalled.ServerRegistryPath).SetValue("ApplicationPath", "/opt/server");
                Assert.Equal(ExitReason.PDFCreatorServerInstalled, condition.CheckCondition(true));
                Assert.Equal(ExitReason.PDFCreatorServerInstalled, _status.Status.ExitReason);
            }
            finally
            {
                // Passing false ignores a missing key, so cleanup does not throw if the key was
                // never created.
                Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\taldario\PDFCreator Server", false);
            }
        }

        /// <summary>
        /// TSAppCompat 0 passes for any edition; 1 passes only with the terminal server edition
        /// name.
        /// </summary>
        [Theory]
        [InlineData(0, "PDFCreator Free", ExitReason.Success)]
        [InlineData(1, "PDFCreator Free", ExitReason.TerminalServerEditionIsRequired)]
        [InlineData(1, TerminalServerEditionIsRequired.TerminalServerEditionName, ExitReason.Success)]
        public void TerminalServer_RequiresItsEdition(int tsAppCompat, string edition, ExitReason expected)
        {
            using (var key = Registry.LocalMachine.CreateSubKey(TerminalServerEditionIsRequired.TerminalServerRegistryPath))
            {
                // The previous value is kept so the finally block can put it back, or delete the
                // test's value if there was none.
                var previous = key.GetValue("TSAppCompat");
                key.SetValue("TSAppCompat", tsAppCompat);
                try
                {
                    var condition = new TerminalServerEditionIsRequired(new Fakes { EditionName = edition }, _status);
                    Assert.Equal(expected, condition.CheckCondition(false));
                }
                finally
                {
                    if (previous == null) key.DeleteValue("TSAppCompat");
                    else key.SetValue("TSAppCompat", previous);
                }
            }
        }

        [Fact]
        public void SettingsBackup_RestoresTheUsersSettings()
        {
            // A unique test key that StoreSettings is expected to capture along with the rest of
            // the backed-up tree.
            var path = @"SOFTWARE\taldario\Test" + Guid.NewGuid().ToString("N");
            try
            {
                using (var key = Registry.CurrentUser.CreateSubKey(path + @"\Sub"))
                {
                    key.SetValue("Text", "a");
                    key.SetValue("Number", 7);
                    // String, DWORD, QWORD and multi-string values check that each kind keeps its
                    // value and type through the round trip.
                    key.SetValue("Big", 5L, RegistryValueKind.QWord);
                    key.SetValue("List", new[] { "x", "y" });
                }
                var backup = new SettingsBackup();
                backup.StoreSettings();
                // Deleting the tree and adding a new value checks that restore brings the removed
                // subkey back without deleting values added since.
                Registry.CurrentUser.DeleteSubKeyTree(path);
                Registry.CurrentUser.CreateSubKey(path).SetValue("New", "n");

                backup.RestoreSettings();

                using (var key = Registry.CurrentUser.OpenSubKey(path + @"\Sub"))
                {
                    Assert.Equal("a", key.GetValue("Text"));
                    Assert.Equal(7, key.GetValue("Number"));
                    Assert.Equal(RegistryValueKind.QWord, key.GetValueKind("Big"));
                    Assert.Equal(new[] { "x", "y" }, key.GetValue("List"));
                }
                Assert.Equal("n", Registry.CurrentUser.OpenSubKey(path).GetValue("New"));
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(path, false);
            }
        }

        [Fact]
        public async Task VerySilent_WrongServicePassword_FailsTheLogonAndInstallsNothing()
        {
            // No setup runner is given: the run must stop at the service logon check.
            var installer = new VerySilentInstaller(new EmptyLicenseCheckerBuilder(), null, null,
                new InstallDirectoryHelper(new DirectoryWrap()), new ServiceLogonCheckHelper());
            // A random password for root must fail the logon check.
            var userInput = new UserInput
            {
                InstallDirectory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")),
                ServiceUsername = "root",
                ServicePassword = "wrong" + Guid.NewGuid().ToString("N")
            };

            try
            {
                Assert.Equal(ExitReason.InvalidServiceLogon, await installer.Run(userInput));
            }
            finally
            {
                // The run is expected to have created the install folder before the logon check
                // fails, so the folder is removed here.
                Directory.Delete(userInput.InstallDirectory, true);
            }
        }

        private class Fakes : IAppSearchWrapper, IPDFCreatorVersionHelper, IEditionProperties
        {
            /// <summary>
            /// The version app search reports; null means nothing is installed.
            /// </summary>
            public Version Installed;
            public Version GetProductVersionFromUpgradeCode() => Installed;
            public string GetProductCodeFromUpgradeCode() => "";
            /// <summary>
            /// The setup's own version, against which Installed is compared.
            /// </summary>
            public Version GetApplicationVersion() => new Version(4, 2, 0, 0);
            public string FormatWithTwoDigits() => "";
            public string FormatWithThreeDigits() => "";
            public string FormatWithBuildNumber() => "";
            public string EditionName { get; set; }
            public string InstallCheckProductID => "";
            public bool InstallPrinter => false;
            public string PrioritySupportKey => "";
            public bool OfferHotFolder => false;
            public bool OfferImages2Pdf => false;
            public bool OfferPdfArchitect => false;
            public bool ShowProxyConfig => false;
        }
    }
}
