using System.Diagnostics;
using SystemInterface.Diagnostics;
using SystemWrapper.Diagnostics;

namespace taldario.PDFCreator.Setup.Helper
{
    public class ProcessStarter : IProcessStarter
    {
        public IProcess StartWithSameElevation(ProcessStartInfo startInfo)
        {
            return new ProcessWrap(Process.Start(startInfo));
        }

        public IProcess StartWithSameElevation(string fileName, string arguments)
        {
            return StartWithSameElevation(new ProcessStartInfo(fileName, arguments));
        }

        /// <summary>
        /// Lets the shell open the file, so it runs with the shell's (not elevated) rights.
        /// </summary>
        public IProcess StartUnelevated(string fileName)
        {
            return StartWithSameElevation("explorer.exe", "\"" + fileName + "\"");
        }
    }
}
