/*
 * Texts for the closing page after a successful install: the success message and the labels for
 * the user guide, priority support and starting PDFCreator.
 */
using taldario.Translatable;

namespace taldario.PDFCreator.Setup.GUI.Translations
{
    public class FinalViewTranslation : ITranslatable
    {
        public string SetupCompleted { get; private set; } = "PDFCreator was installed successfully.";
        public string UserGuide { get; private set; } = "User guide";
        public string PrioritySupport { get; private set; } = "Priority support";
        public string StartPDFCreator { get; private set; } = "Start PDFCreator";
    }
}
