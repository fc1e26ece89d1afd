/*
 * Declares adding missing printers from an install directory; the task's result reports success.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace taldario.PDFCreator.Setup.Helper
{
    public interface IPrinterInstaller
    {
        Task<bool> InstallOrUpdatePrinterIfRequired(string installDirectory, List<string> missingPrinters);
    }
}
