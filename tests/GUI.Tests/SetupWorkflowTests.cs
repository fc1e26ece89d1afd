/*
 * Runs the whole very silent workflow from Program.CreateSetupWorkflow with a higher version
 * registered. It checks that the same-or-higher-version launch condition stops the run before the
 * install folder is created, while the setup log is still copied to the temp folder. Related
 * products are deleted first, so the only entry found is the one this test writes. The finally
 * block restores the working folder and removes that entry.
 */
using System;
using System.IO;
using Microsoft.Win32;
using taldario.PDFCreator.Setup.GUI;
using taldario.PDFCreator.Setup.Shared;
using WixSharp.CommonTasks;
using Xunit;

namespace GUI.Tests
{
    [Collection("Registry")]
    public class SetupWorkflowTests
    {
        private const string Uninstall = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\";
        private const string NewerProduct = Uninstall + "{0F0E0D0C-0B0A-0908-0706-050403020100}";

        [Fact]
        public void FailedLaunchCondition_StopsTheInstallAndStillCopiesTheLog()
        {
            var installDirectory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            var copiedLog = Path.Combine(Path.GetTempPath(), "PDFCreator-Setup.log");
            // The copied log is deleted first, so its presence afterwards shows this run copied
            // it.
            File.Delete(copiedLog);
            var args = new[] { "/VerySilent", "/Dir=" + installDirectory };
            // Deletes every registered related product so only the entry written below is found.
            foreach (var product in AppSearch.GetRelatedProducts(ProjectConstants.UpgradeCode.ToString("B")))
                Registry.LocalMachine.DeleteSubKeyTree(Uninstall + product);
            using (var key = Registry.LocalMachine.CreateSubKey(NewerProduct))
            {
                key.SetValue("DisplayVersion", "99.0.0.0");
                key.SetValue("UpgradeCode", ProjectConstants.UpgradeCode.ToString("B"));
            }
            var currentDirectory = Environment.CurrentDirectory;
            try
            {
                // The setup log is written to the working folder, as when GUI.exe runs from its own folder.
                Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;

                var exitReason = Program.CreateSetupWorkflow(args).Run(args);

                Assert.Equal(ExitReason.SameOrHigherVersionInstalled, exitReason);
                Assert.False(Directory.Exists(installDirectory));
                Assert.True(File.Exists(copiedLog));
            }
            finally
            {
                Environment.CurrentDirectory = currentDirectory;
                Registry.LocalMachine.DeleteSubKeyTree(NewerProduct, false);
            }
        }
    }
}
