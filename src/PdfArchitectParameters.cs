/*
 * Carries the campaign and two keys written into PDF Architect's registry; key1 marks either a new
 * install or an update of an existing one.
 */
using taldario.PDFCreator.Setup.Shared.Helper;

namespace taldario.PDFCreator.Setup.GUI
{
    public class PdfArchitectParameters
    {
        public PdfArchitectParameters(string campaign, string key2, bool isUpdate)
        {
            Campaign = campaign;
            Key1 = isUpdate ? "inst_pdfcreator_existing" : "inst_pdfcreator_new";
            Key2 = key2;
        }

        public string Campaign { get; }
        public string Key1 { get; }
        public string Key2 { get; }
    }
}
