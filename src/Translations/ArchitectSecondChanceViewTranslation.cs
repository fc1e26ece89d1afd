/*
 * Supplies English default texts for a view that offers to install PDF Architect: a headline, a
 * short list of free features, and the Skip and Install button labels. The setters are private, so
 * other code can only read these texts.
 */
using taldario.Translatable;

namespace taldario.PDFCreator.Setup.GUI.Translations
{
    public class ArchitectSecondChanceViewTranslation : ITranslatable
    {
        public string SecondChanceHeader { get; private set; } = "Complement your PDF tools with PDF Architect";
        public string FreeFeaturesLabel { get; private set; } = "Free Features:";
        public string ViewPDFs { get; private set; } = "View PDFs";
        public string RotateMoveAndDeletePages { get; private set; } = "Rotate, move and delete pages";
        public string MergePDFs { get; private set; } = "Merge PDFs";
        public string AndManyMore { get; private set; } = "and many more";
        public string Skip { get; private set; } = "Skip";
        public string Install { get; private set; } = "Install";
    }
}
