/*
 * Declares the lookup of the names of the product's installed printers.
 */
using System.Collections.Generic;

namespace taldario.PDFCreator.Setup.Helper
{
    public interface IPrinterHelper
    {
        List<string> GetPdfCreatorPrinters();
    }
}
