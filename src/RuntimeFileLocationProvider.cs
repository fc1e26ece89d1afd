/*
 * Resolves the paths of files shipped next to the setup assembly. The MSI path picks the x64 or
 * x86 package for the running OS. On a 32-bit system where only an x64 package and a delta are
 * present, it first builds the x86 package with Octodiff and then returns it.
 */
using taldario.PDFCreator.Setup.Helper;
using System;
using System.IO;
using System.Linq;
using SystemInterface.IO;

namespace taldario.PDFCreator.Setup.GUI
{
    public class RuntimeFileLocationProvider : IRuntimeFileLocationProvider
    {
        public RuntimeFileLocationProvider(IAssemblyHelper assemblyHelper)
        {
            RuntimePath = assemblyHelper.GetAssemblyDirectory();
        }

        private string RuntimePath { get; }

        public string ArchitectInstallerPath => PathSafe.Combine(RuntimePath, "architect_setup.exe");

        public string PrinterHelperPath => PathSafe.Combine(RuntimePath, "PrinterHelper.exe");

        public string LicenseMarkdownFile => PathSafe.Combine(RuntimePath, "license.md");

        public string MsiFilePath
        {
            get
            {
                // The search includes subfolders, and Single throws unless exactly one x64 MSI
                // exists.
                var x64Msi = Directory.EnumerateFiles(RuntimePath, "*_x64.msi", SearchOption.AllDirectories).Single();

                string x86Msi = Directory.EnumerateFiles(RuntimePath, "*_x86.msi", SearchOption.AllDirectories).FirstOrDefault();
                // The x86 name is derived by swapping the suffix, so setup_x64.msi becomes
                // setup_x86.msi.
                if (x86Msi == null) //if there is no x86 msi, we might have a delta
                    x86Msi = x64Msi.Replace("_x64.msi", "_x86.msi");

                var fileName = Environment.Is64BitOperatingSystem ? x64Msi : x86Msi;

                // On 64-bit systems the x64 path is returned without looking at the x86 file. The
                // patch runs only on 32-bit systems where the x86 file is absent, and it reads
                // setup_x86.msi.delta.
                if (!Environment.Is64BitOperatingSystem && !System.IO.File.Exists(fileName))
                {
                    //not a 64 bit env and x86msi not found ==> try unpacking the delta...
                    var delta = x86Msi + ".delta";
                    UnpackDelta(delta, x64Msi, x86Msi);
                    //if unpacking failed, we would have gotten an exception 
                    return x86Msi;
                }
                return fileName;
            }
        }

        private void UnpackDelta(string deltaFile, string sourceFile, string targetFile)
        {
            using (var p = new System.Diagnostics.Process())
            {
                p.StartInfo.FileName = PathSafe.Combine(RuntimePath, "Octodiff.exe");
                // Each path is quoted so that folders with spaces stay one argument.
                p.StartInfo.Arguments = $"patch \"{sourceFile}\" \"{deltaFile}\" \"{targetFile}\"";
                p.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                p.Start();
                // This blocks until Octodiff exits, and a non-zero exit code throws, so a failed
                // patch surfaces as an exception from MsiFilePath.
                p.WaitForExit();

                if (p.ExitCode != 0)
                {
                    throw new System.Exception("Could not extract the x86 MSI file!");
                }
            }
        }
    }
}
