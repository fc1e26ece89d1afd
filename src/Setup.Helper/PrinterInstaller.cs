/*
 * Decides which printers to add and runs the printer helper program once for all of them. It waits
 * for that program without blocking the caller and treats exit code zero as success. Missing
 * printers come from the caller. When none are missing and the registry shows no product printer,
 * the default printer is added. When nothing is to be added, nothing runs and the result is true.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using NLog;

namespace taldario.PDFCreator.Setup.Helper
{
    /// <summary>
    /// Adds printers through PrinterHelper.exe: the missing ones, and the default printer when the
    /// product has none.
    /// </summary>
    public class PrinterInstaller : IPrinterInstaller
    {
        public const string DefaultPrinterName = "PDFCreator";
        private readonly IRuntimeFileLocationProvider _runtimeFileLocationProvider;
        private readonly IProcessStarter _processStarter;
        private readonly IPrinterHelper _printerHelper;
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();

        public PrinterInstaller(IRuntimeFileLocationProvider runtimeFileLocationProvider, IProcessStarter processStarter, IPrinterHelper printerHelper)
        {
            _runtimeFileLocationProvider = runtimeFileLocationProvider;
            _processStarter = processStarter;
            _printerHelper = printerHelper;
        }

        public async Task<bool> InstallOrUpdatePrinterIfRequired(string installDirectory, List<string> missingPrinters)
        {
            // Copies the list, so adding the default name leaves the caller's list unchanged.
            var printers = missingPrinters.ToList();
            if (!printers.Any() && !_printerHelper.GetPdfCreatorPrinters().Any())
                printers.Add(DefaultPrinterName);

            if (!printers.Any())
                return true;

            // For example, directory C:\P and printers A and B give /InstallDir="C:\P"
            // /AddPrinter="A" /AddPrinter="B".
            var args = $"/InstallDir=\"{installDirectory}\" " + string.Join(" ", printers.Select(p => $"/AddPrinter=\"{p}\""));
            _logger.Info("Running PrinterHelper " + args);
            var process = _processStarter.StartWithSameElevation(_runtimeFileLocationProvider.PrinterHelperPath, args);
            // WaitForExit blocks, so it runs on a pool thread while the caller awaits.
            await Task.Run(() => process.WaitForExit());

            _logger.Info("PrinterHelper exited with code {0}", process.ExitCode);
            return process.ExitCode == 0;
        }
    }
}
