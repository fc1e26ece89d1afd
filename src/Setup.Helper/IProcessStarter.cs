/*
 * Declares starting processes either with the caller's elevation or unelevated through the shell,
 * each returned as a wrapped process.
 */
using System.Diagnostics;
using SystemInterface.Diagnostics;

namespace taldario.PDFCreator.Setup.Helper
{
    public interface IProcessStarter
    {
        IProcess StartWithSameElevation(ProcessStartInfo startInfo);
        IProcess StartWithSameElevation(string fileName, string arguments);
        IProcess StartUnelevated(string fileName);
    }
}
