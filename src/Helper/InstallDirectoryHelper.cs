/*
 * Makes an install path end in a PDFCreator folder and tests write access there by creating and
 * deleting a temp subfolder through the directory abstraction.
 */
using NLog;
using SystemInterface.IO;
using System;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public class InstallDirectoryHelper : IInstallDirectoryHelper
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private readonly IDirectory _directory;

        public InstallDirectoryHelper(IDirectory directory)
        {
            _directory = directory;
        }
        public string EnsurePDFCreatorFolder(string dir)
        {
            // The match ignores case. "C:\Apps\pdfcreator" is returned unchanged, and so is
            // "C:\MyPDFCreator". "C:\Apps\PDFCreator\" loses its trailing backslashes, and
            // "C:\Apps" becomes "C:\Apps\PDFCreator".
            if (dir.EndsWith("PDFCreator", StringComparison.InvariantCultureIgnoreCase))
                return dir;

            if (dir.EndsWith(@"PDFCreator\", StringComparison.InvariantCultureIgnoreCase))
                return dir.TrimEnd('\\');

            return PathSafe.Combine(dir, "PDFCreator");
        }

        public bool CheckAccess(string installDirectory)
        {
            try
            {
                var tempDir = PathSafe.Combine(installDirectory, "temp");

                // A failure in either step is caught, logged, and reported as no access. If the
                // delete fails after the create, the temp folder stays behind.
                _directory.CreateDirectory(tempDir);
                _directory.Delete(tempDir);
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error("No access to install path: " + ex.Message);
                return false;
            }
        }
    }
}
