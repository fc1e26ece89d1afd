/*
 * Lists printer names by scanning each subkey under the spooler's Printers key in the local
 * machine registry and keeping those whose Port value equals the product's port. A missing
 * Printers key gives an empty list.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;

namespace taldario.PDFCreator.Setup.Helper
{
    /// <summary>
    /// Reads the product's printers from the spooler's registry: those that print to the product's port.
    /// </summary>
    public class PrinterHelper : IPrinterHelper
    {
        public const string PrintersPath = @"SYSTEM\CurrentControlSet\Control\Print\Printers";
        public const string PdfCreatorPort = "PDFCreator:";

        public List<string> GetPdfCreatorPrinters()
        {
            using (var printers = Registry.LocalMachine.OpenSubKey(PrintersPath))
            {
                if (printers == null)
                    return new List<string>();

                return printers.GetSubKeyNames().Where(name =>
                {
                    // A subkey that cannot be opened, or whose Port is missing or not a string,
                    // counts as no match instead of throwing.
                    using (var printer = printers.OpenSubKey(name))
                        return printer?.GetValue("Port") as string == PdfCreatorPort;
                }).ToList();
            }
        }
    }
}
